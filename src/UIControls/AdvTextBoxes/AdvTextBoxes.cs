/*
 * Two Telerik WinForms text controls that track an edit "capture". Entering the control starts a
 * capture, and so does typing or, for the token box only, clicking. Enter toggles the capture, and
 * Escape, a mouse-up on the parent, or leaving the control ends it. At capture each control takes
 * a snapshot of its Text and subscribes to the parent's MouseUp, which restores that snapshot and
 * releases; Escape restores it too. CaptureSignal and ReleaseSignal tell listeners when a capture
 * starts and ends, and changed compares Text with the snapshot. The token box also keeps a
 * case-insensitive map of validation results, which sets token colors and is cut down to the
 * current tokens on each release.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Telerik.WinControls.UI;


using UIControls.Interfaces;
using Telerik.WinControls;

namespace UIControls.AdvTextBoxes {
	public class AdvTextBox : RadTextBox, ISignalCapture {
		private string initValue;
		private bool _captured;
		public event EventHandler CaptureSignal;
		public event EventHandler ReleaseSignal;
		public bool captured { get { return _captured; } }

		/// <summary>
		/// True when Text differs from the snapshot taken at the last capture; only OnCaptureFocus
		/// updates that snapshot.
		/// </summary>
		public bool changed { get { return this.Text != initValue; } }

		/// <summary>
		/// Reset to false at each capture; nothing in this class sets it to true, so that is left
		/// to listeners.
		/// </summary>
		public bool handled { get; set; }


		public AdvTextBox() {
		}


		/// <summary>
		/// Subscribed only while captured: a mouse-up on the parent discards the edit by restoring
		/// the capture snapshot.
		/// </summary>
		private void Parent_MouseUp(object sender, MouseEventArgs e) {
			this.Text = initValue;
			OnReleaseFocus();
		}


		/// <summary>
		/// Returns true when the key was consumed: Enter toggles capture and Escape reverts and
		/// releases. Any other key starts capture if needed and returns false, so the base control
		/// still handles it.
		/// </summary>
		private bool ProcessKey(Keys keys) {
			if (keys == Keys.Enter || keys == Keys.Return) {
				if (_captured) {
					OnReleaseFocus();
				} else {
					OnCaptureFocus();
				}
				return true;
			} else if (keys == Keys.Escape) {
				this.Text = initValue;
				OnReleaseFocus();
				return true;
			}

			if (!_captured) OnCaptureFocus();
			return false;
		}

		protected void OnCaptureFocus() {
			_captured = true;
			handled = false;
			initValue = this.Text;
			// Removed again in OnReleaseFocus; removing a new delegate works there because
			// delegates compare equal by target and method.
			this.Parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
			EventHandler handler = CaptureSignal;
			if (handler != null) {
				handler(this, new EventArgs());
			}
		}

		protected void OnReleaseFocus() {
			_captured = false;
			this.Parent.MouseUp -= new MouseEventHandler(Parent_MouseUp);
			EventHandler handler = ReleaseSignal;
			if (handler != null) {
				handler(this, new EventArgs());
			}
		}


		private void cback(IAsyncResult res) {
			EventHandler deleg = (EventHandler)res.AsyncState;

			deleg.EndInvoke(res);
		}

		#region proc events
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
			OnCaptureFocus();
		}

		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			OnReleaseFocus();
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			// Escape only cancels a capture; any other key is processed, and starts capture if it
			// has not started yet.
			if ((_captured || e.KeyCode != Keys.Escape) && ProcessKey(e.KeyCode)) {
				e.SuppressKeyPress = true;
				return;
			}
			base.OnKeyDown(e);
		}
		#endregion
	}








	public class TokenTextBox : RadAutoCompleteBox, ISignalCapture {
		private string initValue;
		private bool _captured;
		public event EventHandler CaptureSignal;
		public event EventHandler ReleaseSignal;
		public bool captured { get { return _captured; } }
		private Dictionary<string, TokenValidationData> validTokens;

		public bool changed { get { return this.Text != initValue; } }

		private static Color validColor = Color.LightGreen;
		private static Color invalidColor = Color.LightCoral;
		private static Color pendingColor = Color.LightGray;
		private static Color pendingBorderColor = Color.Red;
		private static Color validatedBorderColor = Color.Gray;

		/// <summary>
		/// Splits on the delimiter. After a release Text ends with it, so the last element is
		/// empty; for example "a;b;" with ';' gives "a", "b", "".
		/// </summary>
		public string[] stringItems { get { return this.Text.Split(this.Delimiter); } }

		public TokenTextBox() {
			validTokens = new Dictionary<string, TokenValidationData>();
			this.TextBlockFormatting += new TextBlockFormattingEventHandler(TokenTextBox_TextBlockFormatting);
		}

		/// <summary>
		/// Records a result for every current token that matches text case-insensitively, keyed by
		/// its lower-case form, and then redraws all tokens. If no token matches, nothing is
		/// stored.
		/// </summary>
		public void validateBlock(string text, bool isValid, string message) {
			foreach (RadTokenizedTextItem tti in this.Items) {
				string lc = text.ToLower();
				if (tti.Text.ToLower() == lc) {
					TokenValidationData tvd;
					if (validTokens.ContainsKey(lc)) {
						tvd = validTokens[lc];
					} else {
						tvd = new TokenValidationData();
						validTokens.Add(lc, tvd);
					}
					tvd.text = text;
					tvd.isvalid = isValid;
					tvd.tag = message;
					tvd.tokenElement = tti;
				}
			}

			reformatAllTokens();	
		}

		private void TokenTextBox_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e) {
			ITextBlock tb = e.TextBlock;
			TokenizedTextBlockElement ttb = tb as TokenizedTextBlockElement;

			formatToken(ttb);
		}

		/// <summary>
		/// Blocks that are not tokens arrive as null and are skipped. Tokens with a stored result
		/// get a gray border and a green or coral fill by validity; tokens not yet validated are
		/// gray with a red border.
		/// </summary>
		private void formatToken(TokenizedTextBlockElement token) {
			if (token != null) {
				string lText = token.Item.Text.ToLower();
				token.GradientStyle = GradientStyles.Solid;

				if (validTokens.ContainsKey(lText)) {
					TokenValidationData tvd = validTokens[lText];
					token.BorderColor = validatedBorderColor;
					if (tvd != null && tvd.isvalid) {
						token.BackColor = validColor;
					} else {
						token.BackColor = invalidColor;
					}
				} else {
					token.BorderColor = pendingBorderColor;
					token.BackColor = pendingColor;
				}
			}
		}

		/// <summary>
		/// Clearing and restoring Text makes the control rebuild its token blocks, so
		/// TextBlockFormatting runs again and the new colors apply.
		/// </summary>
		public void reformatAllTokens() {
			string buff = this.Text;
			this.ResetText();
			this.Text = buff;
		}

		private void Parent_MouseUp(object sender, MouseEventArgs e) {
			this.Text = initValue;
			OnReleaseFocus();
		}

		private bool ProcessKey(Keys keys) {
			if (keys == Keys.Enter || keys == Keys.Return) {
				if (_captured) {
					OnReleaseFocus();
				} else {
					OnCaptureFocus();
				}
				return true;
			} else if (keys == Keys.Escape) {
				this.Text = initValue;
				OnReleaseFocus();
				return true;
			}

			if (!_captured) OnCaptureFocus();
			return false;
		}

		/// <summary>
		/// The guard keeps repeated Enter, Click and key events during a capture from taking a new
		/// snapshot of Text or subscribing the parent handler twice. Without a parent nothing
		/// happens.
		/// </summary>
		protected void OnCaptureFocus() {
			if (this.Parent != null){
				if (!this.captured) {
					_captured = true;
					initValue = this.Text;
					this.Parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
					EventHandler handler = CaptureSignal;
					if (handler != null) {
						handler(this, new EventArgs());
					}
				}
			}
		}

		protected void OnReleaseFocus() {
			if (_captured) {
				_captured = false;
				// Runs before the handler is removed and ReleaseSignal fires, so listeners already
				// see the trailing delimiter and the cut-down validation map.
				this.completeCollection();
				this.Parent.MouseUp -= new MouseEventHandler(Parent_MouseUp);
				EventHandler handler = ReleaseSignal;
				if (handler != null) {
					handler(this, new EventArgs());
				}
			}
		}


		/// <summary>
		/// Collapses runs of pipes, drops one leading pipe and makes sure the string ends with a
		/// pipe, e.g. "|a|||b" becomes "a|b|". An empty string throws.
		/// </summary>
		public string sanitizeDelimiters(string origstr) {
			// Repeats because one Replace pass leaves pairs behind: "|||" becomes "||", and only
			// the next pass gives "|".
			while (origstr.Contains("||")) {
				origstr = origstr.Replace("||", "|");
			}
			if (origstr.Substring(origstr.Length - 1) != "|") {
				origstr = origstr + "|";
			}
			// Checked after the trailing pipe is added, so an input of just "|" returns an empty
			// string.
			if (origstr.Substring(0, 1) == "|") {
				origstr = origstr.Substring(1);
			}
			return origstr;
		}


		private void completeCollection() {
			// iterate over current tokens here, and create new toekn dictionary, so that deleted tokens are complete
			// that way the upper level can iterate over the colleciton to get the correct set of tokens which have been
			// committed to the text box (they are still saved internally even if deleted, so that if the token is retyped,
			// hehaviour is preserved.
			var tokens = new Dictionary<string, TokenValidationData>();
			// Appends the delimiter when Text does not end with it, so "a;b" with ';' becomes
			// "a;b;" and the last typed text is closed like the others.
			if (this.Text.Length > 0) {
				if (this.Text.Substring(this.Text.Length - 1) != "" + this.Delimiter) {
					this.Text = this.Text + "" + this.Delimiter;
				}
			}
			// Keeps only entries whose key matches a current item, once each even if the token
			// appears twice; entries for removed tokens are dropped along with the old map.
			foreach (RadTokenizedTextItem rti in this.Items) {
				string key = rti.Text.ToLower();
				if (validTokens.ContainsKey(key)) {
					if (!tokens.ContainsKey(key)) {
						TokenValidationData td = validTokens[key];
						tokens.Add(td.text.ToLower(), td);
					}
				}
			}
			validTokens.Clear();
			validTokens = tokens;
		}


		#region proc events
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
			OnCaptureFocus();
		}

		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			OnReleaseFocus();
		}

		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			OnCaptureFocus();
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			// Escape only cancels a capture; any other key is processed, and starts capture if it
			// has not started yet. Before capture, keys are not passed on to the base control.
			if ((_captured || e.KeyCode != Keys.Escape) && ProcessKey(e.KeyCode)) {
				e.SuppressKeyPress = true;
				return;
			}
			if (_captured) {
				base.OnKeyDown(e);
			}
		}
		#endregion
	}


	/// <summary>
	/// One validation result: text keeps the casing last passed to validateBlock, tag holds its
	/// message and tokenElement the matched token item.
	/// </summary>
	public class TokenValidationData {
		public string text { set; get; }
		public bool isvalid { set; get; }
		public string tag { set; get; }
		public object tokenElement { set; get; }
	}
}
