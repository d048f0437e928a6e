using Bririrex.KeFirma.Core;
using Bririrex.KeFirma.Logic.PdfEngines;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Bririrex.KeFirma.WPFComponents
{
    /// <summary>
    /// Interaction logic for ContextualPdfViewer.xaml
    /// </summary>
    public partial class ContextualPdfViewer : UserControl
    {
        /// <summary>
        /// When true, double-clicking a rendered page image adds a new draft Signature at the click
        /// point; the constructor turns it on.
        /// </summary>
        public bool DoubleClickAddsDraftSignaturePoint { get; set; }

        /// <summary>
        /// The scale factor (zoom level) to be applied in the pdf render.
        /// </summary>
        public double ScaleFactor
        {
            get => this._scaleFactor;
            set
            {
                // The old value is captured before clamping so the change event reports the real
                // transition, even when the clamped value equals the old one.
                var oldValue = this._scaleFactor;
                // Clamps into [MinScaleFactor, MaxScaleFactor], applying the minimum first, so the
                // maximum wins if the limits cross. With limits 0.5 and 5, setting 6 gives 5 and
                // setting 0.3 gives 0.5.
                var newValue = Math.Max(value, this.MinScaleFactor);
                newValue = Math.Min(newValue, this.MaxScaleFactor);

                this._scaleFactor = newValue;
                // Raised on every assignment, including no-op ones; this is what applies the zoom
                // to PdfScaleTransform and records the view-center anchor used by OnScrollChanged.
                this.OnScaleFactorChanged(new RoutedPropertyChangedEventArgs<double>(oldValue, newValue));
            }
        }

        /// <summary>
        /// The minimum limit allowed for the zoom level factor.
        /// </summary>
        public double MinScaleFactor
        {
            get => this._minScaleFactor;
            set
            {
                // Only positivity is checked; nothing enforces Min <= Max, and the current
                // ScaleFactor is not re-clamped until it is next assigned.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("MinScaleFactor must be greater than 0.");
                }

                this._minScaleFactor = value;
            }
        }

        /// <summary>
        /// The maximum limit allowed for the zoom level factor.
        /// </summary>
        public double MaxScaleFactor
        {
            get => this._maxScaleFactor;
            set
            {
                // Like the minimum, this only takes effect on the next ScaleFactor assignment.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("MaxScaleFactor must be greater than 0.");
                }

                this._maxScaleFactor = value;
            }
        }
        public double ScaleFactorDeltaWithMouseWheel
        {
            get => this._scaleFactorDeltaWithMouseWheel;
            set
            {
                // Inclusive range 0.1 to 4.0. The step is added or subtracted per wheel notch, not
                // multiplied, so from 1.0 with the default 0.5 one notch up gives 1.5.
                if (value < _MinScaleFactorDelta || value > _MaxScaleFactorDelta)
                {
                    throw new ArgumentOutOfRangeException("ScaleFactorDeltaWithMouseWheel must have a value " +
                        $"between {_MinScaleFactorDelta} and {_MaxScaleFactorDelta}.");
                }

                this._scaleFactorDeltaWithMouseWheel = value;
            }
        }

        /// <summary>
        /// The resolution used to render the pdf pages.
        /// </summary>
        public double Dpi
        {
            get => this._dpi;
            set
            {
                // Inclusive range 70 to 500. The value is read only by LoadPdfPagesAsync, so
                // changing it after a load takes effect on the next LoadPdfAsync.
                if (value < _MinDpi || value > _MaxDpi)
                {
                    throw new ArgumentOutOfRangeException($"{nameof(Dpi)} must have a value between {_MinDpi} and {_MaxDpi}.");
                }

                this._dpi = value;
            }
        }


        /// <summary>
        /// Computed path for pdf file on which changes (signature embedding, etc) are performed. Since the begining of the process
        /// th original pdf file selected by the user is not changed; instead, for each signature sercice request a copy of the original pdf is created and 
        /// saved with the same name as the original with the <c>_temp</c> appendix, and all changes take place in this new file
        /// until the final step (when the user finishes signing the document) the file has its name changed back to the original name (without the <c>_temp</c> appendix).
        /// </summary>
        public string PdfTempPath { get; private set; }
        /// <summary>
        /// Raised at the end of Add and AddNoTransform, after the control joins the Overlay but
        /// before its Loaded handler has sized and positioned it.
        /// </summary>
        public event Action<Signature> OnSignatureAdded;
        /// <summary>
        /// Raised by the protected Remove only when the signature was actually in the map; clearing
        /// on load or close does not raise it.
        /// </summary>
        public event Action<Signature> OnSignatureRemoved;
        /// <summary>
        /// The viewer only forwards a control's DeleteRequested here; it removes nothing itself, so
        /// the handler must call Remove for the placeholder to go away.
        /// </summary>
        public event Action<Signature> OnRemovalRequested;
        /// <summary>
        /// Raised on double-click of an unsigned placeholder, after the control has entered its
        /// acquiring state.
        /// </summary>
        public event Action<Signature> OnBeforeAcquiringSign;
        #region Fields   
        /// <summary>
        /// The Container point under the viewport center, captured on each ScaleFactor change;
        /// OnScrollChanged keeps this point under the center when the extent changes and no mouse
        /// anchor is pending. It is never cleared, so later extent changes reuse it.
        /// </summary>
        protected System.Windows.Point? _lastCenterPositionOnTarget;
        /// <summary>
        /// The Container point under the mouse, recorded by Ctrl+wheel just before zooming; the
        /// next extent change consumes it and resets it to null, so wheel zoom is anchored on the
        /// cursor.
        /// </summary>
        protected System.Windows.Point? _lastMousePositionOnTarget;
        /// <summary>
        /// Non-null only while a pan is in progress; holds the last mouse position in ScrollViewer
        /// coordinates so each move scrolls by the delta.
        /// </summary>
        protected System.Windows.Point? _lastDragPoint;

        /// <summary>
        /// The placeholder being dragged on the Overlay; set on left button down and cleared on
        /// release.
        /// </summary>
        protected SignaturePointControl _draggedSignature;

        /// <summary>
        /// Last mouse position relative to the Overlay during a placeholder drag; each move applies
        /// only the delta since this point.
        /// </summary>
        protected System.Windows.Point _draggingMousePosition;

        protected double _scaleFactor;

        protected double _scaleFactorDeltaWithMouseWheel;
        protected double _minScaleFactor;
        protected double _maxScaleFactor;
        protected double _dpi;

        protected static readonly double _MinScaleFactorDelta = 0.1;
        protected static readonly double _MaxScaleFactorDelta = 4.0;

        protected static readonly double _MinDpi = 70.0;
        protected static readonly double _MaxDpi = 500.0;

        /// <summary>
        /// Add and AddNoTransform throw when the signature is already a key, so a signature has at
        /// most one control here; the map is the source for all the draft, signed and mandatory
        /// queries.
        /// </summary>
        protected readonly Dictionary<Signature, SignaturePointControl> _displayedSignaturesDictionary = new();

        /// <summary>
        /// Replaced on each LoadPdfAsync; the previous instance is disposed first.
        /// </summary>
        protected PdfEngine _pdfEngine;

        #endregion Fields
        #region Constructors

        public ContextualPdfViewer()
        {
            // Must run before the property defaults below, because the ScaleFactor setter reaches
            // PdfScaleTransform and ScrollViewer through OnScaleFactorChanged.
            this.InitializeComponent();

            // Default properties values
            this.PdfTempPath = "";
            this.DoubleClickAddsDraftSignaturePoint = true;

            // The limits are set before ScaleFactor so its clamp sees them; with both fields still
            // 0, assigning 1.0 would clamp as Min(Max(1, 0), 0) = 0.
            this.MinScaleFactor = 0.5;
            this.MaxScaleFactor = 5.0;
            this.ScaleFactor = 1.0;
            this.ScaleFactorDeltaWithMouseWheel = 0.5;

            this.Dpi = 192.0;

            // Event Handlers
            // - Zooming with Ctrl + Mouse Wheel and Drag scrolling
            this.ScrollViewer.KeyDown += this.OnKeyDown;
            this.ScrollViewer.KeyUp += this.OnKeyUp;
            this.ScrollViewer.ScrollChanged += this.OnScrollChanged;
            this.ScrollViewer.PreviewMouseWheel += this.OnPreviewMouseWheel;
            this.ScrollViewer.PreviewMouseDown += this.OnPreviewMouseDown;
            this.ScrollViewer.MouseMove += this.OnMouseMove;
            this.ScrollViewer.PreviewMouseUp += this.OnPreviewMouseUp;

            // - Drag and drop of Signatures
            this.Overlay.MouseLeftButtonDown += this.OnOverlayMouseLeftButtonDown;
            this.Overlay.MouseMove += this.OnOverlayMouseMove;
            this.Overlay.MouseLeftButtonUp += this.OnOverlayMouseLeftButtonUp;

            // - Show signature point controls            
            this.MouseDoubleClick += (o, e) =>
            {
                // Only double-clicks that originate on an Image add a draft.
                if (!(e.OriginalSource is Image))
                {
                    return;
                }

                // Adding Draft Signature
                if (this.DoubleClickAddsDraftSignaturePoint)
                {
                    // The point is relative to this control; GetDraftPosition treats it as a
                    // viewport point and converts it with the scroll offset and ScaleFactor.
                    var position = e.GetPosition(this);
                    this.Add(new Signature(), position);
                }
            };
        }

        #endregion Constructors
        #region Public Methods

        /// <summary>
        /// Load the Pdf file into this PdfViewer.
        /// </summary>
        /// <param name="pdfFilePath">The Pdf file path</param>
        public async Task LoadPdfAsync(string pdfFilePath, byte[] encryptionKey, byte[] padesCertificate)
        {
            // Featuring with Wait cursor
            var window = Window.GetWindow(this);
            // Requires the control to be hosted in a Window, since the cursor is read and set on
            // it.
            var currentWindowCursor = window.Cursor;
            window.Cursor = System.Windows.Input.Cursors.Wait;

            // Existing is disposed
            _pdfEngine?.Dispose();

            // UI updates
            Overlay.Children.Clear();
            Overlay.UpdateLayout();

            PdfStack.Children.Clear();
            PdfStack.InvalidateMeasure();
            PdfStack.UpdateLayout();

            // Existing placeholders are dropped without OnSignatureRemoved, so hosts must treat a
            // load as a full reset.
            _displayedSignaturesDictionary.Clear();

            _pdfEngine = new PdfEngine(pdfFilePath, encryptionKey, padesCertificate);
            // Exposes the engine's working-copy path.
            PdfTempPath = _pdfEngine.PdfTempPath;

            // Load pdf pages
            await this.LoadPdfPagesAsync();

            // The stack height is the sum of page heights plus one margin per page, minus the
            // trailing margin that the last image lacks. Three pages of height 1000 with margin 10
            // give 3 × 1010 − 10 = 3020.
            double stackHeight = 0;
            foreach (var dim in _pdfEngine.pageDimensionsDictionary.Values)
            {
                stackHeight += dim.Height + _pdfEngine.pageBottomMargin;
            }
            stackHeight -= _pdfEngine.pageBottomMargin;
            this.PdfStack.Height = stackHeight;

            // The layout is refreshed so Overlay.ActualWidth is current; the centering offsets
            // computed for the placeholders below depend on it.
            Overlay.UpdateLayout();

            // Checking if existing annotations and show if found.
            this.LoadEmbeddedSignatures();
            // Marker-based placeholders are added before those for unsigned signature fields; both
            // kinds are fixed and cannot be dragged.
            this.AggiungiPuntiFirmaDaSig();
            this.AggiungiPuntiFirmaAdobe();


            // Restore original cursor
            window.Cursor = currentWindowCursor;
        }
        /// <summary>
        /// Adds one fixed placeholder per unsigned signature field reported by the engine, named
        /// after the field and carrying its required flag. PDF coordinates are in points (72 per
        /// inch) and are scaled by 96/72 = 4/3 into the 96-per-inch units of the rendered pages.
        /// </summary>
        private void AggiungiPuntiFirmaAdobe()
        {
            var tableSignatureFields = _pdfEngine.GetUnsignedAnnotations();
            double offset;
            double dpiConversionFactor = 96.0 / 72.0;
            foreach (var sig in tableSignatureFields)
            {
                Console.WriteLine(sig.pageNumber.ToString() + ";" + sig.x.ToString() + ";" + sig.y.ToString());
                // offset ends as the bottom edge of page sig.pageNumber in stack coordinates. With
                // pages of height 1000 and margin 10, page 2 gives −10 + 1010 + 1010 = 2010, the
                // bottom of the span 1010–2010.
                offset = -_pdfEngine.pageBottomMargin;
                for (int j = 1; j <= sig.pageNumber; j++)
                {
                    offset += _pdfEngine.pageDimensionsDictionary[j].Height + _pdfEngine.pageBottomMargin;
                }
                // Aggiungi un placeholder
               
                AddNoTransform(new Signature(sig.name), true, sig.required, sig.name, sig.pageNumber, new Point(sig.x * dpiConversionFactor, (offset - sig.y * dpiConversionFactor)));
            }

        }
        /// <summary>
        /// Adds one fixed placeholder for each marker found by FindSigString, using the same
        /// page-bottom and 4/3 conversion as the field-based version. Names carry a running number
        /// starting at 1 in the order the matches are returned.
        /// </summary>
        private void AggiungiPuntiFirmaDaSig()
        {
            var tableSignatureFields = _pdfEngine.FindSigString();
            double offset;
            double dpiConversionFactor = 96.0 / 72.0;
            int i = 1;
            foreach (var sig in tableSignatureFields)
            {
                Console.WriteLine(sig.pageNumber.ToString()+";"+sig.x.ToString() + ";" +sig.y.ToString());
                offset = -_pdfEngine.pageBottomMargin;
                for (int j = 1; j <= sig.pageNumber; j++)
                {
                    offset += _pdfEngine.pageDimensionsDictionary[j].Height + _pdfEngine.pageBottomMargin;
                }
                // Aggiungi un placeholder
                string name = "KeFirma sig " + i.ToString();
                AddNoTransform(new Signature(), true, sig.required, name, sig.pageNumber, new Point(sig.x*dpiConversionFactor, (offset-sig.y * dpiConversionFactor)));
                i++;
            }
            // Called only after every match has been turned into a placeholder.
            _pdfEngine.rimuoviPuntiFirmaSig();
        }
        /// <summary>
        /// Closes the current Pdf Document.
        /// </summary>
        public void ClosePdfDocument()
        {
            // Featuring with Wait cursor
            var window = Window.GetWindow(this);
            var currentWindowCursor = window.Cursor;
            window.Cursor = System.Windows.Input.Cursors.Wait;

            this.PdfTempPath = "";
            _pdfEngine?.Dispose();

            // UI updates
            Overlay.Children.Clear();

            PdfStack.Children.Clear();
            PdfStack.InvalidateMeasure();

            _displayedSignaturesDictionary.Clear();

            window.Cursor = currentWindowCursor;
        }
        #endregion
        #region Signatures
        private void LoadEmbeddedSignatures()
        {
            _pdfEngine.FindEmbeddedSignatures();
        }
        private void OLDLoadEmbeddedSignatures()
        {
            var embeddedSignatures = _pdfEngine.OLDFindEmbeddedSignatures();
            foreach (var (signature, position) in embeddedSignatures)
            {
                // A default Rect means the engine supplied no position; Add then receives null and
                // places the control at the viewport center.
                var position_X = position == default(Rect) ? (double?)null : position.X;
                var position_Y = position == default(Rect) ? (double?)null : position.Y;
                var width = position == default(Rect) ? (double?)null : position.Width;
                var height = position == default(Rect) ? (double?)null : position.Height;

                var window = Application.Current.MainWindow;
                var transformToAncestor = TransformToAncestor(window);
                var currentControlPosition =
                    transformToAncestor.Transform(new System.Windows.Point(0, 0));

                if (position_Y.HasValue)
                {
                    // The vertical scroll offset is added so a position read in viewport terms
                    // lands at the right place in the scrolled overlay.
                    position_Y = position_Y.Value + (ScrollViewer.ContentVerticalOffset > 0
                                ? ScrollViewer.ContentVerticalOffset
                                : 0);
                }

                if (position_X.HasValue)
                {
                    position_X += currentControlPosition.X;
                }
                // The width and height are passed through and applied on Loaded; null leaves the
                // control's own size.
                Add(signature, position == default(Rect) ? (System.Windows.Point?)null : new System.Windows.Point(position_X.Value, position_Y.Value), width, height);
            }
        }
        /// <summary>
        /// Throws if the signature has no control here; for a signed signature it does nothing,
        /// otherwise it takes the control out of its acquiring state.
        /// </summary>
        public void EndAcquiringSignature(Signature signature)
        {
            if (!_displayedSignaturesDictionary.ContainsKey(signature))
            {
                throw new InvalidOperationException("Draft Signature is not already in the list.");
            }

            // Only draft signatures can go back to normal mode
            if (signature.IsSigned)
            {
                return;
            }

            this._displayedSignaturesDictionary[signature].CancelSignatureAcquiring();
        }

        /// <summary>
        /// To be used when acquiring signature from signature service is done, and now the signature image can be loaded.
        /// </summary>
        /// <param name="signature"></param>
        public SignaturePointControl LoadAcquiredSignature(Signature signature)
        {
            if (!_displayedSignaturesDictionary.ContainsKey(signature))
            {
                throw new InvalidOperationException("Draft Signature is not already in the list.");
            }
            var spc = this._displayedSignaturesDictionary[signature];
            spc.DisplaySignature();
            // Non reagisce più ad ulteriori doppi click
            signature.MarkSigned();
            return spc;
        }
        /// <summary>
        /// The position is relative to the Overlay object, so the overlay top left corner is the (0,0) coordinate, and
        /// the <c>position</c> Point parameter normally has the coordinates of the click (<c>point</c>) in that system, which is then converted to the WPF (0,0) coordinates system, the (0,0) topleft corner of
        /// the application window.
        /// </summary>
        /// <param name="signature"></param>
        /// <param name="position">The position (relative to the overlay object) where the signature must be placed (its topleft corner), default: Middle</param>
        /// <param name="width">The width (in pixels) of the added signature point, default: the control's own width</param>
        /// <param name="height">The height (in pixels) of the added signture point, default: the control's own height</param>
        public void Add(Signature signature, System.Windows.Point? position = null, double? width = null, double? height = null)
        {
            if (_displayedSignaturesDictionary.ContainsKey(signature))
            {
                throw new InvalidOperationException("Signature is already in the list.");
            }
            var spControl = new SignaturePointControl(signature);
            spControl.DeleteRequested += this.OnSignaturePointControlDeleteRequested;
            // The map entry is made before the control is shown, so a second Add of the same
            // signature throws even if this one has not loaded yet.
            this._displayedSignaturesDictionary[signature] = spControl;

            var oldVisibility = spControl.Visibility;
            spControl.Visibility = Visibility.Hidden;
            // Hide the target spcontrol for a while until apply the size
            RoutedEventHandler onLoaded = null;
            // Declared as null first so the lambda can unsubscribe itself; the control is
            // positioned only on its first Loaded, not if it is loaded again later.
            onLoaded = (o, e) =>
            {
                if (width.HasValue)
                {
                    spControl.Width = width.Value;
                }
                if (height.HasValue)
                {
                    spControl.Height = height.Value;
                }
                // PositionAt recomputes the page from the returned point and clamps it into that
                // page.
                var pp = this.GetDraftPosition(spControl, position);
                this.PositionAt(spControl, pp.X, pp.Y);
                spControl.Visibility = oldVisibility;
                spControl.Loaded -= onLoaded;
            };
            spControl.Loaded += onLoaded;

            spControl.MouseDoubleClick += this.SignaturePointControlMouseDoubleClick;

            // At the end, add it to this viewer overlay object.
            Overlay.Children.Add(spControl);


            this.OnSignatureAdded?.Invoke(signature);
        }

        /// <summary>
        /// Converts a viewport point to overlay canvas coordinates, defaulting to the viewport
        /// center. It assumes the page is centered horizontally in the viewport and centers the
        /// control on the point. Example: scale 2, viewport 800×600, page width 600, click at (700,
        /// 100), vertical offset 400, window X 0, control width 200. The page left is 400 − 600 =
        /// −200, so X = (700 + 200) / 2 − 100 = 350 and Y = 100 / 2 + 400 / 2 = 250.
        /// </summary>
        private System.Windows.Point GetDraftPosition(SignaturePointControl spControl, System.Windows.Point? pointPosition)
        {
            var viewCenter = GetViewportCenter();
            var pointp = pointPosition ?? viewCenter;

            var window = Application.Current.MainWindow;
            // The page is found from the unscaled vertical position; X is passed as the raw
            // viewport value.
            var page = _pdfEngine.GetPdfPageFromScreenPosition(new Rect(pointp.X, (pointp.Y + ScrollViewer.ContentVerticalOffset) / ScaleFactor, 1, 1));
            var pageWidth = _pdfEngine.pageDimensionsDictionary[page].Width;

            var transformToAncestor = TransformToAncestor(window);
            var currentControlPosition =
                transformToAncestor.Transform(new System.Windows.Point(0, 0));
            var pageLeftInViewport = viewCenter.X - pageWidth * ScaleFactor / 2;
            Console.WriteLine(PdfStack.Children[page - 1].ToString());

            // The centering offset is the gap between the Overlay width and the page width split
            // evenly. An overlay of 1000 and a page of 800 give 100; EnsurePositionInsideThePage
            // uses it as the left bound.
            spControl.OverlayToPDFOffset.X = (Overlay.ActualWidth - pageWidth) / 2;
            pointp.X -= pageLeftInViewport;
            pointp.X *= 1 / ScaleFactor;
            pointp.X += currentControlPosition.X - spControl.Width / 2;
            pointp.Y /= ScaleFactor;
            pointp.Y += ScrollViewer.ContentVerticalOffset > 0 ? ScrollViewer.ContentVerticalOffset / ScaleFactor : 0;
            return pointp;
        }
        /// <summary>
        /// To be used for Drafs wuith fixed size and placement
        /// </summary>
        /// <param name="signature"></param>
        /// <param name="isFixed"></param>
        /// <param name="isRequired"></param>
        /// <param name="name"></param>
        /// <param name="page"></param>
        /// <param name="position"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddNoTransform(Signature signature, bool isFixed, bool isRequired, string name, int page, System.Windows.Point? position = null, double? width = null, double? height = null)
        {
            if (_displayedSignaturesDictionary.ContainsKey(signature))
            {
                throw new InvalidOperationException("Signature is already in the list.");
            }

            signature.IsRequired = isRequired;
            signature.IsFixed = isFixed;
            signature.Name = name;

            var spControl = new SignaturePointControl(signature);
            spControl.Page = page;
            spControl.DeleteRequested += this.OnSignaturePointControlDeleteRequested;
            this._displayedSignaturesDictionary[signature] = spControl;

            var oldVisibility = spControl.Visibility;
            spControl.Visibility = Visibility.Hidden;
            // Hide the target spcontrol for a while until apply the size
            RoutedEventHandler onLoaded = null;
            onLoaded = (o, e) =>
            {

                if (width.HasValue)
                {
                    spControl.Width = width.Value;
                }
                if (height.HasValue)
                {
                    spControl.Height = height.Value;
                }
                var pp = this.GetFixedPosition(spControl, position);
                this.PositionAt(spControl, pp.X, pp.Y);
                spControl.Visibility = oldVisibility;
                spControl.Loaded -= onLoaded;

            };
            spControl.Loaded += onLoaded;

            spControl.MouseDoubleClick += this.SignaturePointControlMouseDoubleClick;
            Overlay.Children.Add(spControl);
            this.OnSignatureAdded?.Invoke(signature);
        }
        /// <summary>
        /// Shifts the point right by the centering offset and up by the control's height, so the
        /// point becomes the bottom-left corner. An overlay of 1000, a page of 800, a point of (50,
        /// 1914) and a height of 60 give (150, 1854).
        /// </summary>
        private System.Windows.Point GetFixedPosition(SignaturePointControl spControl, System.Windows.Point? pointPosition)
        {
            double pageWidth = _pdfEngine.pageDimensionsDictionary[spControl.Page].Width;
            spControl.OverlayToPDFOffset.X = (Overlay.ActualWidth - pageWidth) / 2;
            return new System.Windows.Point(pointPosition.Value.X + spControl.OverlayToPDFOffset.X, pointPosition.Value.Y - spControl.Height);
        }
        /// <summary>
        /// Starts acquisition only for unsigned placeholders; the event is marked handled for any
        /// placeholder, signed or not.
        /// </summary>
        private void SignaturePointControlMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Signing a signature
            if (sender is SignaturePointControl spControl)
            {
                if (!spControl.Signature.IsSigned)
                {
                    spControl.StartSignatureAcquiring();
                    this.OnBeforeAcquiringSign?.Invoke(spControl.Signature);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes a draft signature from this control
        /// </summary>
        /// <param name="signature"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public void Remove(Signature signature)
        {
            if (!_displayedSignaturesDictionary.TryGetValue(signature, out var spControl))
            {
                throw new InvalidOperationException("Signature not found.");
            }

            this.Remove(spControl);
        }

        /// <summary>
        /// Zooms the view in.
        /// </summary>
        /// <param name="ratio">The ratio to increase the current zoom by</param>
        public void ZoomIn(double ratio)
        {
            this.ScaleFactor *= ratio;
        }

        /// <summary>
        /// Zooms the view out.
        /// </summary>
        /// <param name="ratio">The ratio to decrease the current zoom by.</param>
        public void ZoomOut(double ratio)
        {
            this.ScaleFactor /= ratio;
        }

        private string SaveCurrentPdfIntoNewFile(bool saveAsSign = false)
        {
            return "";
        }


        /// <summary>
        /// Delete all signature points that has not been signed yet.
        /// </summary>
        public void RemoveAllDrafts()
        {
            this.GetDraftSignatureControls()?.ForEach(c => this.Remove(c.Signature));
        }

        /// <summary>
        /// Scrolls the view to the center of a specific Signature.
        /// </summary>
        /// <param name="signature"></param>
        public void ScrollTo(Signature signature)
        {
            if (!_displayedSignaturesDictionary.TryGetValue(signature, out var spControl))
            {
                throw new InvalidOperationException("Signature not found.");
            }

            this.ScrollTo(spControl);
        }

        /// <summary>
        /// Only forwards the request as OnRemovalRequested; removal is left to the subscriber.
        /// </summary>
        protected virtual void OnSignaturePointControlDeleteRequested(Signature signature)
        {
            this.OnRemovalRequested?.Invoke(signature);
        }

        /// <summary>
        /// Throws on a null control or a control with no signature. Everything after the map
        /// removal is gated on it, so a second call for the same control does nothing and raises no
        /// event.
        /// </summary>
        protected virtual void Remove(SignaturePointControl spc)
        {
            if (spc == null)
            {
                throw new ArgumentNullException("SignaturePointControl");
            }

            if (spc.Signature == null)
            {
                throw new ArgumentNullException("Signature");
            }

            // Removing from displayed list
            if (this._displayedSignaturesDictionary.Remove(spc.Signature))
            {
                // Deleting from embed pdf file if exists                
                _pdfEngine.RemoveSignatureAnnotationInDoc(spc.Signature);

                // Remove event handlers and visual tree
                spc.DeleteRequested -= this.OnSignaturePointControlDeleteRequested;
                // The control leaves the visual tree before OnSignatureRemoved is raised, so
                // subscribers see it already gone.
                Overlay.Children.Remove(spc);

                this.OnSignatureRemoved?.Invoke(spc.Signature);
            }
        }

        private void ScrollTo(SignaturePointControl spc)
        {
            var position = GetSignaturePointControlCenterPoint(spc);
            var viewCenter = GetViewportCenter();

            // This scrolls so that the box center sits at the viewport center. The positions are
            // unscaled Canvas values, so they are scaled by the zoom into scroll units.
            var scrollToX = position.X * ScaleFactor - viewCenter.X;
            // Example: a control center of (300, 2000) at scale 1.5 with the viewport center at
            // (400, 300) gives offsets 50 and 2700.
            var scrollToY = position.Y * ScaleFactor - viewCenter.Y;

            // Scrolling to specific offset on the current view.
            ScrollViewer.ScrollToHorizontalOffset(scrollToX);
            ScrollViewer.ScrollToVerticalOffset(scrollToY);
            spc.Focus();
        }

        /// <summary>
        /// Clamps the top-left corner into the page stored in spc.Page, keeping a 2-unit border.
        /// pageTop is the sum of height plus margin for earlier pages. With pages of height 1000,
        /// margin 10, page 2, control 200×60, page width 800 and offset 100, x is held in [102,
        /// 700] and y in [1012, 1950]. The right bound is applied before the left one and the top
        /// before the bottom, so a control wider than the page ends at the left bound and one
        /// taller than the page at the bottom bound.
        /// </summary>
        private (double, double) EnsurePositionInsideThePage(SignaturePointControl spc, double x, double y)
        {
            const double borderOffset = 2;
            // The horizontal bounds use the OverlayToPDFOffset last computed for this control,
            // which is set on placement and on drag release, not on every move.
            var topLeftOffset = borderOffset + spc.OverlayToPDFOffset.X;
            var topOffset = borderOffset;

            var offsetCoordinateY = 0.0;
            for (int i = 1; i < spc.Page; i++)
            {

                offsetCoordinateY += _pdfEngine.pageDimensionsDictionary[i].Height + _pdfEngine.pageBottomMargin;
            }

            // Make sure that the point is not oustide the pdf page viewer to prevent unexpected result on node properties.
            Console.WriteLine("x: " + x.ToString() + " - y: " + y.ToString() + " - p:" + spc.Page.ToString());
            var pageWidth = _pdfEngine.pageDimensionsDictionary[spc.Page].Width;
            var pageHeight = _pdfEngine.pageDimensionsDictionary[spc.Page].Height;
            var width = spc.Width;
            var height = spc.Height;
            if (x + width + borderOffset - topLeftOffset > pageWidth)
            {
                x = pageWidth - width - borderOffset + topLeftOffset;
            }
            if (x < topLeftOffset)
            {
                x = topLeftOffset;
            }
            if (y < topOffset + offsetCoordinateY)
            {
                y = topOffset + offsetCoordinateY;
            }
            if (y > pageHeight + offsetCoordinateY - topOffset - height)
            {
                y = pageHeight + offsetCoordinateY - topOffset - height;
            }

            return (x, y);
        }


        /// <summary>
        /// The page is taken from the unclamped top-left point and reassigned on every call, so
        /// dragging past a page's bottom margin moves the placeholder onto the next page, where it
        /// is then clamped.
        /// </summary>
        private void PositionAt(SignaturePointControl spc, double x, double y)
        {
            // By finding the page number with a rect
            spc.Page = _pdfEngine.GetPdfPageFromScreenPosition(new Rect(x, y, 1, 1));
            // Move to position
            var (newX, newY) = this.EnsurePositionInsideThePage(spc, x, y);
            x = newX; y = newY;

            Canvas.SetLeft(spc, x);
            Canvas.SetTop(spc, y);
        }
        /// <summary>
        /// Canvas.GetLeft and GetTop return NaN for a control that has not yet been positioned,
        /// which holds until its Loaded handler has run.
        /// </summary>
        private (double, double) GetPosition(SignaturePointControl spc)
        {
            var x = Canvas.GetLeft(spc);
            var y = Canvas.GetTop(spc);
            return (x, y);
        }
        /// <summary>
        /// Called when a drag is released.
        /// </summary>
        private void CalculateOverlayToPDFOffset(SignaturePointControl spc)
        {

            var (x, y) = GetPosition(spc);
            // The Canvas position is already in unscaled overlay coordinates, so the page is found
            // from it as PositionAt does. The result only updates the centering offset that
            // SaveSignatureToPdf subtracts.
            var page = _pdfEngine.GetPdfPageFromScreenPosition(new Rect(x, y, 1, 1));
            var pageWidth = _pdfEngine.pageDimensionsDictionary[page].Width;

            spc.OverlayToPDFOffset.X = (Overlay.ActualWidth - pageWidth) / 2;
            Console.WriteLine("PositionAt; page: " + page.ToString() + " - Offset:" + spc.OverlayToPDFOffset.X.ToString());
        }
        private System.Windows.Point GetSignaturePointControlCenterPoint(SignaturePointControl spControl)
        {
            var (X, Y) = GetPosition(spControl);

            // The rendered ActualWidth and ActualHeight are used, not the requested Width and
            // Height.
            var width = spControl.ActualWidth;
            var height = spControl.ActualHeight;
            var centerX = X + (width / 2);
            var centerY = Y + (height / 2);

            return new System.Windows.Point(centerX, centerY);
        }

        /// <summary>
        /// Runs synchronously inside the setter, before layout reflects the new scale; the
        /// resulting extent change arrives later in OnScrollChanged, which compares against the
        /// center recorded here.
        /// </summary>
        protected virtual void OnScaleFactorChanged(RoutedPropertyChangedEventArgs<double> e)
        {
            this.PdfScaleTransform.ScaleX = e.NewValue;
            this.PdfScaleTransform.ScaleY = e.NewValue;

            var viewCenter = GetViewportCenter();
            this._lastCenterPositionOnTarget =
                ScrollViewer.TranslatePoint(viewCenter, Container);
        }

        protected virtual void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Acts only when the extent changed, which is what a zoom causes; ordinary scrolling
            // leaves the extent as it is and is ignored.
            if (e.ExtentHeightChange != 0 || e.ExtentWidthChange != 0)
            {
                System.Windows.Point? targetBefore = null;
                System.Windows.Point? targetNow = null;

                if (!_lastMousePositionOnTarget.HasValue)
                {
                    if (_lastCenterPositionOnTarget.HasValue)
                    {
                        // Grab by using mouse to drag or zoom with ctrl + mouse wheel or use keyboard ctrl + +
                        var viewportCenter = GetViewportCenter();
                        var viewportCenterOnTarget =
                            ScrollViewer.TranslatePoint(viewportCenter, Container);

                        targetBefore = _lastCenterPositionOnTarget;
                        targetNow = viewportCenterOnTarget;
                    }
                }
                else
                {
                    // Zoom in, zoom out and mouse wheel scrolling
                    targetBefore = _lastMousePositionOnTarget;
                    targetNow = System.Windows.Input.Mouse.GetPosition(Container);

                    _lastMousePositionOnTarget = null;
                }

                if (targetBefore.HasValue)
                {
                    var dXInTargetPixels = targetNow.Value.X - targetBefore.Value.X;
                    var dYInTargetPixels = targetNow.Value.Y - targetBefore.Value.Y;

                    // The ratio of extent to Container size converts Container pixels to scroll
                    // units. Width 1000 and extent 2000 give 2, so an anchor that drifted 30 right
                    // scrolls the view 60 to the right to keep it under the cursor.
                    var multiplicatorX = e.ExtentWidth / Container.ActualWidth;
                    var multiplicatorY = e.ExtentHeight / Container.ActualHeight;

                    var newOffsetX = ScrollViewer.HorizontalOffset -
                                     dXInTargetPixels * multiplicatorX;
                    var newOffsetY = ScrollViewer.VerticalOffset -
                                     dYInTargetPixels * multiplicatorY;

                    // Make sure the new offsets are valid
                    if (!double.IsNaN(newOffsetX) && !double.IsNaN(newOffsetY))
                    {
                        ScrollViewer.ScrollToHorizontalOffset(newOffsetX);
                        ScrollViewer.ScrollToVerticalOffset(newOffsetY);
                    }
                }
            }
        }

        /// <summary>
        /// Handled in the preview phase so that, with Ctrl held, the ScrollViewer does not also
        /// scroll. Without Ctrl the event passes through for normal scrolling. At 4.8, one notch up
        /// gives 5.3, which is clamped to 5.
        /// </summary>
        protected virtual void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var isCtrlDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);

            if (isCtrlDown)
            {
                // Recorded before ScaleFactor changes so the coming extent change can anchor on
                // the cursor.
                _lastMousePositionOnTarget = System.Windows.Input.Mouse.GetPosition(Container);
                if (e.Delta > 0)
                {
                    ScaleFactor += ScaleFactorDeltaWithMouseWheel;
                }
                else if (e.Delta < 0)
                {
                    ScaleFactor -= ScaleFactorDeltaWithMouseWheel;
                }

                e.Handled = true;
            }
        }

        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Ignoring if Ctrl key is down
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
            {
                return;
            }

            // Restores the arrow only when no Ctrl key is still held and the move cursor is
            // showing.
            if (ScrollViewer.Cursor == System.Windows.Input.Cursors.SizeAll)
            {
                ScrollViewer.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl)
            {
                ScrollViewer.Cursor = System.Windows.Input.Cursors.SizeAll;
            }
            else
            {
                // Reset ScaleFactor
                if (e.Key == System.Windows.Input.Key.D0 || e.Key == System.Windows.Input.Key.NumPad0)
                {
                    this.ScaleFactor = 1;
                }
            }
        }

        protected virtual void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var startedDragging = this.HandleDrag(e);
            if (startedDragging)
            {
                var currentMousePosition = e.GetPosition(ScrollViewer);

                // Panning starts only inside the viewport, which keeps clicks on the scrollbars
                // from starting a drag. Mouse capture keeps move and up events coming when the
                // pointer leaves the control.
                if (currentMousePosition.X <= ScrollViewer.ViewportWidth &&
                   currentMousePosition.Y < ScrollViewer.ViewportHeight)
                {
                    ScrollViewer.Cursor = System.Windows.Input.Cursors.SizeAll;
                    _lastDragPoint = currentMousePosition;
                    System.Windows.Input.Mouse.Capture(ScrollViewer);
                }
            }
        }

        /// <summary>
        /// Moves the container, if user is dragging using any allowed mouse button.
        /// </summary>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_lastDragPoint.HasValue)
            {
                return;
            }

            var currentMousePosition = e.GetPosition(ScrollViewer);
            var amountOfMovementOnX = currentMousePosition.X - _lastDragPoint.Value.X;
            var amountOfMovementOnY = currentMousePosition.Y - _lastDragPoint.Value.Y;
            _lastDragPoint = currentMousePosition;

            // Negative amounts
            ScrollViewer.ScrollToHorizontalOffset(ScrollViewer.HorizontalOffset - amountOfMovementOnX);
            ScrollViewer.ScrollToVerticalOffset(ScrollViewer.VerticalOffset - amountOfMovementOnY);
        }

        protected virtual void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!_lastDragPoint.HasValue)
            {
                return;
            }

            // Only a left or middle release ends the pan; other buttons leave it running.
            if (e.ChangedButton == MouseButton.Left || e.ChangedButton == MouseButton.Middle)
            {
                ScrollViewer.Cursor = System.Windows.Input.Cursors.Arrow;
                ScrollViewer.ReleaseMouseCapture();
                _lastDragPoint = null;
            }
        }

        /// <summary>
        /// The middle button always pans, while the left button pans only with a Ctrl key held.
        /// </summary>
        protected virtual bool HandleDrag(MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Middle)
            {
                return true;
            }

            if (e.ChangedButton == MouseButton.Left)
            {
                var isCtrlDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
                if (isCtrlDown)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnOverlayMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only unfixed, unsigned placeholders can be dragged, and only if the Overlay obtains
            // capture; e.Source rather than OriginalSource is used, so a click on any part of the
            // control counts.
            if (e.Source is SignaturePointControl spControl && !spControl.Signature.IsFixed && !spControl.Signature.IsSigned && Overlay.CaptureMouse())
            {
                this._draggingMousePosition = e.GetPosition(this.Overlay);
                _draggedSignature = _displayedSignaturesDictionary[spControl.Signature];
                // The raised Z-index draws the dragged control above the others; it is reset to 0
                // on release.
                Panel.SetZIndex(spControl, 1);
            }
        }

        private void OnOverlayMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_draggedSignature != null)
            {
                Overlay.ReleaseMouseCapture();
                Panel.SetZIndex(_draggedSignature, 0);

                // Refreshed from the page under the final position, so the offset matches the page
                // the placeholder was dropped on.
                CalculateOverlayToPDFOffset(_draggedSignature);

                _draggedSignature = null;

            }
        }

        private void OnOverlayMouseMove(object sender, MouseEventArgs e)
        {
            if (_draggedSignature != null)
            {
                var currentPosition = e.GetPosition(Overlay);
                var movement = currentPosition - _draggingMousePosition;
                // The stored mouse position advances by the full delta even when clamping holds
                // the control back, so the pointer can run ahead of the placeholder at a page
                // edge.
                _draggingMousePosition = currentPosition;


                var (pointThatWasATopLeftCorner_X, pointThatWasATopLeftCorner_Y) = GetPosition(_draggedSignature);

                var newX = pointThatWasATopLeftCorner_X + movement.X;
                var newY = pointThatWasATopLeftCorner_Y + movement.Y;
                Console.WriteLine("Dragging move overlay: " + _draggedSignature.OverlayToPDFOffset.X.ToString());
                PositionAt(_draggedSignature, newX, newY);

            }
        }

        /// <summary>
        /// For each given control, writes an annotation using its canvas rectangle as is, with no
        /// centering offset removed, and its rendered size.
        /// </summary>
        private void EmbedSignaturesAsAnnotations(List<SignaturePointControl> draftSignaturePointControls)
        {
            foreach (var spControl in draftSignaturePointControls)
            {
                var (X, Y) = GetPosition(spControl);
                var width = spControl.ActualWidth;
                var height = spControl.ActualHeight;
                _pdfEngine.WriteAsAnnotation(spControl.Signature, new Rect(X, Y, width, height));
            }
        }

        /// <summary>
        /// Subtracts the centering offset so x counts from the page's left edge; y stays in
        /// stacked-page coordinates. A canvas x of 150 with an offset of 100 is sent as 50.
        /// </summary>
        public void SaveSignatureToPdf(SignaturePointControl spc)
        {
            var (X, Y) = GetPosition(spc);
            var width = spc.ActualWidth;
            var height = spc.ActualHeight;
            _pdfEngine.SignPdf(spc.Signature, new Rect(X - spc.OverlayToPDFOffset.X, Y, width, height));

        }
        /// <summary>
        /// Drafts that are required are excluded, which is why RemoveAllDrafts leaves mandatory
        /// placeholders in place.
        /// </summary>
        protected virtual List<SignaturePointControl> GetDraftSignatureControls()
        {
            var total = _displayedSignaturesDictionary.Values;
            var draftSignatureControls = total?.Where(x => x.Signature.IsDraft && !x.Signature.IsRequired)?.ToList() ?? new List<SignaturePointControl>();
            return draftSignatureControls;
        }
        protected virtual List<SignaturePointControl> GetSignedSignatureControls()
        {
            var total = _displayedSignaturesDictionary.Values;
            var signatureControls = total?.Where(x => x.Signature.IsSigned)?.ToList() ?? new List<SignaturePointControl>();
            return signatureControls;
        }
        protected virtual List<SignaturePointControl> GetMandatorySignaturePointControls()
        {
            var total = _displayedSignaturesDictionary.Values;
            var mandatorySignatureControls = total?.Where(x => x.Signature.IsRequired)?.ToList() ?? new List<SignaturePointControl>();
            return mandatorySignatureControls;
        }
        /// <summary>
        /// Counts the required placeholders whose signature is not yet signed; 0 means every
        /// mandatory placeholder has been signed.
        /// </summary>
        public int CountUnsignedMandatorySignatures()
        {
            var mandatory = GetMandatorySignaturePointControls();
            var count = 0;
            foreach (var m in mandatory)
            {
                if (!m.Signature.IsSigned)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Includes the required and fixed placeholders, unlike the draft query.
        /// </summary>
        public List<SignaturePointControl> GetUnsignedSignatures()
        {
            var total = _displayedSignaturesDictionary.Values;
            var signatureControls = total?.Where(x => !x.Signature.IsSigned)?.ToList() ?? new List<SignaturePointControl>();
            return signatureControls;
        }
        /// <summary>
        /// Removes the annotation for every tracked signature but leaves the controls and the map
        /// untouched.
        /// </summary>
        protected void RemoveSavedSignature()
        {
            foreach (var signature in _displayedSignaturesDictionary.Keys)
            {
                _pdfEngine.RemoveSignatureAnnotationInDoc(signature);
            }
        }
        #endregion

        #region Utils

        #region Private Methods

        /// <summary>
        /// Computes the position (x,y) of the center relative to this <see cref="ContextualPdfViewer"/> container of <see cref="ScrollViewer"/> Viewport area.
        /// </summary>
        /// <returns></returns>
        protected virtual System.Windows.Point GetViewportCenter()
        {
            // This is half the viewport size, so it does not depend on the scroll offset; callers
            // add the offset or translate the point themselves.
            return new(
                       ScrollViewer.ViewportWidth / 2.0,
                       ScrollViewer.ViewportHeight / 2.0
                      );
        }


        /// <summary>
        /// Loads all pdf pages in the pdf file.        
        /// </summary>
        /// <returns></returns>
        private async Task LoadPdfPagesAsync()
        {
            // All pages are rendered at Dpi and collected with ToList before any image is added.
            var pagesSource =
                _pdfEngine.AsBitmapSource(Dpi).ToList();

            Image pimage = null;
            int i = 1;
            foreach (var bitmap in pagesSource)
            {
                pimage = new Image()
                {
                    Margin = new Thickness(0, 0, 0, _pdfEngine.pageBottomMargin),
                    Source = bitmap
                };
                // Pages are keyed from 1 in render order, with the bitmap's Width and Height as
                // the page size; every page lookup in this class uses these keys.
                _pdfEngine.pageDimensionsDictionary.Add(i, new PdfEngine.PageDimensions(bitmap.Width, bitmap.Height, _pdfEngine.pageBottomMargin));
                PdfStack.Children.Add(pimage);
                i++;
            }
            // The last one needs no bottom margin
            if (pimage != null)
                pimage.Margin = new Thickness(0, 0, 0, 0);
        }
        #endregion Private methods

        #endregion Utils
    }
}
