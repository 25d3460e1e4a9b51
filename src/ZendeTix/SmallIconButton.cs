/*
 * A WinForms button that paints one of three bitmaps from the assembly's embedded resources,
 * chosen by mouse state: normal, over or down. Setting an image-name property or changing Enabled
 * calls osveziSlike, which loads each named bitmap through SlikaIzResursa, passes it through
 * Desaturate while the control is disabled, and disposes the bitmap it replaces through zameni.
 * The mouse overrides set _clickState and call Invalidate, so the next OnPaint draws the bitmap
 * for that state. OnPaint places the bitmap by ControlImageDwgmode, or by ImageAlign and
 * ImagePadding in the default mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace ZendeTix
{
    public class SmallIconButton : Button
    {
        string _NimageName;
        string _OimageName;
        string _DimageName;
        Bitmap _Nslika;
        Bitmap _Oslika;
        Bitmap _Dslika;
        
        /// <summary>
        /// When false, OnPaint paints only the background, so the standard button face and text are
        /// not drawn under the image.
        /// </summary>
        public bool DrawButton
        {
            get
            {
                return _drawButton;
            }
            set
            {
                _drawButton = value;
            }
        }

        public string NormalImageName
        {
            get
            {
                return _NimageName;
            }
            set
            {
                _NimageName = value;
                osveziSlike();
            }
        }
        
        public string OverImageName
        {
            get
            {
                return _OimageName;
            }
            set
            {
                _OimageName = value;
                osveziSlike();
            }
        }
        public string DownImageName
        {
            get
            {
                return _DimageName;
            }
            set
            {
                _DimageName = value;
                osveziSlike();
            }
        }
              
        public Padding ImagePadding { get; set; }

        /// <summary>
        /// Chooses how OnPaint sizes and places the image; it starts as CENTERIMG.
        /// </summary>
        public drawingMode ControlImageDwgmode
        {
            get
            {
                return _controlDrawingMode;
            }
            set
            {
                _controlDrawingMode = value;
            }
        }

        /// <summary>
        /// NORMAL and UNDEFINED have no case of their own in OnPaint, so both use the ImageAlign
        /// placement.
        /// </summary>
        public enum drawingMode
        {
            UNDEFINED = 0, NORMAL = 1, SCALEIMG = 2, SCALECTL = 3, CENTERIMG=4
        }

        bool _drawButton = true;
        /// <summary>
        /// Selects which bitmap OnPaint draws; OVER and DOWN pick their own bitmaps, and every
        /// other value picks the normal one.
        /// </summary>
        clickState _clickState = clickState.NORMAL;
        enum clickState
        {
            UNDEFINED = 0, NORMAL = 1, OVER = 2, DOWN = 3
        }
        drawingMode _controlDrawingMode = drawingMode.CENTERIMG;

        /// <summary>
        /// All three names are still null here, so this call loads nothing; bitmaps appear only
        /// once a name property is set.
        /// </summary>
        public SmallIconButton()
        {
            osveziSlike();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "SmallIconButton";
            this.Size = new System.Drawing.Size(25, 25);
            this.ResumeLayout(false);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Reloads before Invalidate so the repaint sees the new bitmaps; on re-enabling, each
            // named bitmap is reloaded in colour from its resource.
            osveziSlike();
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _clickState = clickState.DOWN;
            Invalidate();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // After release the over bitmap is shown until the pointer leaves.
            _clickState = clickState.OVER;
            Invalidate();
            base.OnMouseUp(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            _clickState = clickState.OVER;
            Cursor = Cursors.Hand;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _clickState = clickState.NORMAL;
            Invalidate();
            base.OnMouseLeave(e);
        }

        private void osveziSlike()
        {
            // A null name leaves the previously loaded bitmap in place. Any other name replaces
            // it, with null if the resource is missing. A replaced bitmap is disposed.
            if (_NimageName != null)
            {
                _Nslika = zameni(_Nslika, SlikaIzResursa(_NimageName));
            }
            // Runs after the load, so a freshly loaded bitmap is the one passed to Desaturate.
            // Desaturate gets the old bitmap as an argument before zameni disposes that old
            // bitmap.
            if (!Enabled && _Nslika != null)
            {
                _Nslika = zameni(_Nslika, BasicUtils.ImageTransformations.Desaturate(_Nslika));
            }
            if (_OimageName != null)
            {
                _Oslika = zameni(_Oslika, SlikaIzResursa(_OimageName));
            }
            if (!Enabled && _Oslika != null)
            {
                _Oslika = zameni(_Oslika, BasicUtils.ImageTransformations.Desaturate(_Oslika));
            }
            if (_DimageName != null)
            {
                _Dslika = zameni(_Dslika, SlikaIzResursa(_DimageName));
            }
            if (!Enabled && _Dslika != null)
            {
                _Dslika = zameni(_Dslika, BasicUtils.ImageTransformations.Desaturate(_Dslika));
            }
        }

        /// <summary>
        /// Disposes the old bitmap and returns the new one, which the caller stores in the same
        /// field.
        /// </summary>
        private static Bitmap zameni(Bitmap stara, Bitmap nova)
        {
            if (stara != null)
            {
                stara.Dispose();
            }
            return nova;
        }

        private Bitmap SlikaIzResursa(string naziv)
        {
            Assembly ass = Assembly.GetAssembly(this.GetType());
            var lista = ass.GetManifestResourceNames();
            // The lookup key is the assembly name + ".Resources." + the given name. For example,
            // "icon.png" in assembly "ZendeTix" becomes "ZendeTix.Resources.icon.png".
            string resursa = ass.GetName().Name + ".Resources." + naziv;
            Bitmap slika = null;
            // A missing resource gives null rather than an exception, and OnPaint then draws no
            // image for that state.
            if (lista.Contains(resursa))
            {
                slika = new Bitmap(ass.GetManifestResourceStream(resursa));
            }
            return slika;

        }   

        /// <summary>
        /// Reused by every OnPaint call and reset before each use.
        /// </summary>
        int i_top;
        int i_left;
        int i_width;
        int i_height;
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (_drawButton)
            {
                base.OnPaint(pevent);
            }
            else
            {
                base.OnPaintBackground(pevent);
            }
            Bitmap slika;
            switch (_clickState)
            {
                case clickState.OVER:
                    slika = _Oslika;
                    break;
                case clickState.DOWN:
                    slika = _Dslika;
                    break;
                default:
                    slika = _Nslika;
                    break;
            }
            // With no bitmap for the current state, only the button or its background is painted.
            if (slika != null)
            {
                i_top = 0;
                i_left = 0;
                i_height = slika.Height;
                i_width = slika.Width;

                switch (_controlDrawingMode)
                {
                    case drawingMode.CENTERIMG:
                        // Integer division: a 25x25 control with a 16x16 image gives left = top =
                        // (25-16)/2 = 4. A larger image gives negative offsets and is clipped on
                        // all sides.
                        i_top = (this.Height - slika.Height) / 2;
                        i_left = (this.Width - slika.Width) / 2;
                        break;
                    case drawingMode.SCALECTL:
                        // Resizes the control to the image's size from inside paint; the image is
                        // drawn at 0,0 at its own size.
                        Width = i_width;
                        Height = i_height;
                        break;
                    case drawingMode.SCALEIMG:
                        // Stretches the image to fill the whole control from 0,0.
                        i_width = this.Width;
                        i_height = this.Height;
                        break;
                    default:
                        // ImageAlign comes from Button. The horizontal and vertical positions are
                        // chosen separately, and ImagePadding is used only for edge alignments;
                        // centred axes ignore it.
                        if (ImageAlign == ContentAlignment.BottomCenter || ImageAlign== ContentAlignment.MiddleCenter || ImageAlign==ContentAlignment.TopCenter)
                        {
                            i_left = (this.Width - slika.Width) / 2;
                        }
                        else if (ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.TopLeft)
                        {
                            i_left = ImagePadding.Left;
                        }
                        else if (ImageAlign == ContentAlignment.BottomRight || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.TopRight)
                        {
                            // Example: width 40, image width 16, right padding 3 gives left = 40 -
                            // 16 - 3 = 21.
                            i_left = Width - slika.Width - ImagePadding.Right;
                        }

                        if (ImageAlign == ContentAlignment.BottomCenter || ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.BottomRight)
                        {
                            i_top = Height- slika.Height - ImagePadding.Bottom;
                        }
                        else if (ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.MiddleCenter)
                        {
                            i_top = (Height - slika.Height) / 2;
                        }
                        else if (ImageAlign == ContentAlignment.TopRight || ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.TopCenter)
                        {
                            i_top = ImagePadding.Top;
                        }
                        break;
                }
                // Only SCALEIMG changes the drawn size; every other mode draws the bitmap at its
                // own width and height.
                pevent.Graphics.DrawImage(slika, i_left, i_top, i_width, i_height);
            }
        }
    }
}
