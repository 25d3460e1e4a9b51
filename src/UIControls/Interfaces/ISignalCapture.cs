/*
 * Contract for controls reporting capture start, end, state and change.
 */
using System;

namespace UIControls.Interfaces {
	interface ISignalCapture {
		event EventHandler CaptureSignal;
		event EventHandler ReleaseSignal;
		bool captured { get; }
		bool changed { get; }
	}
}
