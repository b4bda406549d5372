/*
 * Tints a 3D gem model by processor load and lets touch gestures move, rotate and scale the canvas
 * that holds it. Loading builds one material per blue shade and starts a one-second timer, and
 * each tick reads total CPU time and gives the gem the shade for the idle share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;

namespace SoulGem {
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window {
		public Window1() {
			this.InitializeComponent();
		}
		System.Diagnostics.PerformanceCounter pc = new System.Diagnostics.PerformanceCounter();
		System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
		/// <summary>
		/// Entry i pairs the diffuse blue of level i*15 with the shared white specular highlight.
		/// </summary>
		MaterialGroup[] mg = new MaterialGroup[17];
		DiffuseMaterial[] d = new DiffuseMaterial[17];

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			pc.CategoryName = "Processor";
			pc.CounterName = "% Processor Time";
			pc.InstanceName = "_Total";

			SpecularMaterial specular_material = new SpecularMaterial(new SolidColorBrush(Colors.White), 1);
			specular_material.SpecularPower = 40;

			for (int r1 = 0; r1 < 17; r1++) {
				// Blue runs from 0x00 to 0xF0 in steps of 15, so r1 = 10 gives "96".
				string hexNum1 = String.Format("{0:X2}", r1 * 15);

				string stringColor = "#00" + "00" + hexNum1;

				SolidColorBrush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(stringColor));
				brush.Opacity = 0.8;

				d[r1] = new DiffuseMaterial(brush);

				mg[r1] = new MaterialGroup();
				mg[r1].Children.Add(d[r1]);
				mg[r1].Children.Add(specular_material);
			}
			timer.Interval = new TimeSpan(0, 0, 1);
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
		}
		void timer_Tick(object sender, EventArgs e) {
			int idlePercent = 100 - (int)pc.NextValue();

			// _There are total 17 colors, from 00 to F0
			int colorLevel = 6; // _6 is chosen because we want to skip some cpu usages so that the colors will keep changing
			// Idle values of 0 to 100 divided by 6 give indexes 0 to 16, all inside the array; a
			// 40% load leaves 60 idle, index 10, blue 0x96.
			int colorIndex = idlePercent / colorLevel;
			this.GemOutterOR299GR300.Material = mg[colorIndex];
		}

		private void ZAM3DCanvas_ManipulationDelta(object sender, ManipulationDeltaEventArgs e) {
			Canvas myCanvas = (Canvas)e.OriginalSource;
			// The canvas RenderTransform must already be a MatrixTransform, or this cast throws.
			Matrix m = ((MatrixTransform)myCanvas.RenderTransform).Matrix;
			m.RotateAt(e.DeltaManipulation.Rotation, e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
			m.ScaleAt(e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y, e.ManipulationOrigin.X, e.ManipulationOrigin.Y);
			m.Translate(e.DeltaManipulation.Translation.X, e.DeltaManipulation.Translation.Y);
			myCanvas.RenderTransform = new MatrixTransform(m);

			Rect containerBounds = new Rect(((FrameworkElement)e.ManipulationContainer).RenderSize);
			Rect shapeBounds = myCanvas.RenderTransform.TransformBounds(new Rect(myCanvas.RenderSize));
			// Ends inertia once the moved canvas no longer fits inside the container, so a flick
			// stops before it can leave the view.
			if (e.IsInertial && !containerBounds.Contains(shapeBounds)) {
				e.Complete();
			}
			e.Handled = true;
		}

		private void ZAM3DCanvas_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e) {
			// These very small decelerations let a flick coast a long way before it stops.
			e.TranslationBehavior.DesiredDeceleration = 1e-4;
			e.RotationBehavior.DesiredDeceleration = 1e-4;
			e.ExpansionBehavior.DesiredDeceleration = 1e-4;
			e.Handled = true;
		}
	}
}
