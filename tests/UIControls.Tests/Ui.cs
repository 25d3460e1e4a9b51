using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIControls.Tests {
	/// <summary>
	/// Runs test bodies on one long-lived UI thread, pumps its messages, and answers modal dialogs.
	/// </summary>
	static class Ui {
		static readonly BlockingCollection<Action> posao = new BlockingCollection<Action>();
		static readonly List<System.Windows.Forms.Timer> odgovori = new List<System.Windows.Forms.Timer>();

		static Ui() {
			var nit = new Thread(() => { foreach (var a in posao.GetConsumingEnumerable()) a(); }) { IsBackground = true };
			nit.SetApartmentState(ApartmentState.STA);
			nit.Start();
		}

		public static void Run(Action telo) {
			Exception greska = null;
			var gotovo = new ManualResetEventSlim();
			posao.Add(() => {
				try { telo(); } catch (Exception ex) { greska = ex; }
				odgovori.ForEach(t => t.Dispose());
				odgovori.Clear();
				foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
				gotovo.Set();
			});
			if (!gotovo.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("The test's UI did not finish.");
			if (greska != null) throw new Exception(greska.Message, greska);
		}

		public static void Pump(int ms = 50) {
			var kraj = DateTime.Now.AddMilliseconds(ms);
			do { Application.DoEvents(); Thread.Sleep(5); } while (DateTime.Now < kraj);
		}

		/// <summary>
		/// Each modal dialog that opens is answered with the button of the next text; the texts of
		/// the answered dialogs are collected in the returned list.
		/// </summary>
		public static List<string> Odgovori(params string[] dugmad) {
			var poruke = new List<string>();
			var red = new Queue<string>(dugmad);
			var t = new System.Windows.Forms.Timer() { Interval = 50 };
			t.Tick += (s, e) => {
				var dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (dlg == null || red.Count == 0) return;
				var tekst = red.Dequeue();
				poruke.Add(string.Join("\n", Svi(dlg).Select(c => c.Text)));
				if (tekst.StartsWith("=")) {
					Svi(dlg).OfType<TextBox>().First().Text = tekst.Substring(1);
					tekst = red.Dequeue();
				}
				Svi(dlg).OfType<Button>().First(b => b.Text == tekst).PerformClick();
			};
			odgovori.Add(t);
			t.Start();
			return poruke;
		}

		/// <summary>
		/// The mouse and keys of a user, through xdotool on the test's display, handled by a running
		/// message loop (which, unlike DoEvents, gives keys to the controls' key preprocessing) until
		/// a while after xdotool ends; a dialog that opens meanwhile is answered.
		/// </summary>
		public static void Xdotool(params object[] args) {
			using (var p = Process.Start(new ProcessStartInfo("xdotool", string.Join(" ", args)) { UseShellExecute = false }))
			using (var petlja = new ApplicationContext())
			using (var t = new System.Windows.Forms.Timer() { Interval = 300 }) {
				var gotovo = false;
				t.Tick += (s, e) => { if (gotovo) petlja.ExitThread(); gotovo = p.HasExited; };
				t.Start();
				Application.Run(petlja);
			}
		}

		public static void Klik(Control c, Point tacka, int dugme = 1) {
			var s = c.PointToScreen(tacka);
			Xdotool("mousemove --sync", s.X, s.Y, "click", dugme);
		}

		public static IEnumerable<Control> Svi(Control c) {
			return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Svi(x)));
		}

		/// <summary>
		/// Calls a non-public method, as the control's own events would.
		/// </summary>
		public static object Pozovi(object o, string metoda, params object[] args) {
			var m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(x => x.Name == metoda && x.GetParameters().Length == args.Length);
			try { return m.Invoke(o, args); } catch (TargetInvocationException ex) { throw ex.InnerException; }
		}
	}
}
