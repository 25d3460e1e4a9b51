using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Threading;

namespace MSWComponents {
	/// <summary>
	/// Short sound signals for the scanner operator, generated as in-memory WAV tones.
	/// </summary>
	public class AudioIndicator : IDisposable {
		public enum SOUNDS { OK, error, invalid }

		private const int uzorci = 22050;
		private Dictionary<SOUNDS, byte[]> zvuci = new Dictionary<SOUNDS, byte[]>();

		public AudioIndicator() {
			zvuci[SOUNDS.OK] = napraviWav(new[] { 1200, 120 });
			zvuci[SOUNDS.error] = napraviWav(new[] { 330, 250, 220, 350 });
			zvuci[SOUNDS.invalid] = napraviWav(new[] { 660, 100, 0, 60, 660, 100 });
		}

		/// <summary>
		/// Plays the sound in the background; silent where there is no sound device.
		/// </summary>
		public void playSound(SOUNDS zvuk) {
			byte[] wav;
			if (zvuci == null || !zvuci.TryGetValue(zvuk, out wav)) {
				return;
			}
			ThreadPool.QueueUserWorkItem(s => {
				try {
					using (var ms = new MemoryStream(wav))
					using (var sp = new SoundPlayer(ms)) {
						sp.PlaySync();
					}
				} catch (Exception) {
				}
			});
		}

		/// <summary>
		/// 16-bit mono PCM WAV of tones given as pairs (Hz, ms); 0 Hz is a pause.
		/// </summary>
		private static byte[] napraviWav(int[] tonovi) {
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			int n = 0;
			for (int i = 0; i < tonovi.Length; i += 2) {
				n += uzorci * tonovi[i + 1] / 1000;
			}
			w.Write(0x46464952); w.Write(36 + n * 2); w.Write(0x45564157);
			w.Write(0x20746D66); w.Write(16); w.Write((short)1); w.Write((short)1);
			w.Write(uzorci); w.Write(uzorci * 2); w.Write((short)2); w.Write((short)16);
			w.Write(0x61746164); w.Write(n * 2);
			for (int i = 0; i < tonovi.Length; i += 2) {
				int m = uzorci * tonovi[i + 1] / 1000;
				for (int k = 0; k < m; k++) {
					double obvojnica = Math.Min(1.0, Math.Min(k, m - k) / 200.0);
					w.Write((short)(Math.Sin(2 * Math.PI * tonovi[i] * k / uzorci) * 12000 * obvojnica));
				}
			}
			w.Flush();
			return ms.ToArray();
		}

		public void Dispose() {
			zvuci = null;
		}
	}
}
