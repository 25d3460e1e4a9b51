/*
 * Checks in goods against supplier orders through a WinForms user control. Entering a delivery
 * number in atb_brIsporuke loads the matching receipts into the grid; after that, keystrokes
 * caught at form level feed a barcode processor, and each decoded code is posted to the open
 * receipts. Each accepted scan, and each manual raise of a received quantity, builds a declaration
 * that is either queued for a background label printing thread or only registered. UI updates that
 * may start on another thread are re-posted with BeginInvoke. Barcode capture is turned off while
 * a grid cell is edited or the delivery field is capturing input, and turned back on afterwards.
 */
using System;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using MSWData.Prijem;
using BasicUtils;
using System.Windows.Forms;
using MSWComponents;
using MSWComponents.CrossRefProc;
using UIControls.Dialogs;
using MSWData.MSWArtikli;
using System.Linq;
using System.Collections.Generic;
using MSWData;
using MSWReports.Prijem;
using System.Threading;
using System.Collections.Concurrent;
using System.Globalization;
using MSWData.Retdata;
using MSWData.CrossReference;
using UIControls.AdvTextBoxes;

namespace UIControls
{
    public class PrijemCTL : UserControl
    {
        /// <summary>
        /// Form whose key events are hooked in InitCTLS; kept so disposeCTLS can unhook the same
        /// handlers and turn KeyPreview back off.
        /// </summary>
        Form initForm = null;

        /// <summary>
        /// Created signalled, and waited on and set only by the printing loop, once around each
        /// drain of the queue.
        /// </summary>
        private AutoResetEvent ar = new AutoResetEvent(true);
        /// <summary>
        /// Turns captured characters into barcode lookups and raises gotBarcode; also caches
        /// barcodes for the loaded receipts, refreshed on every loadPrijem.
        /// </summary>
        private BarCodeProcessor<PrijemiACR> bp=null;
        private AudioIndicator aui = null;
        /// <summary>
        /// Holds the currently loaded receipts, their lines and the pallet in progress; most
        /// actions check it is non-null first.
        /// </summary>
        private AktivniPrijemi ap = null;
        /// <summary>
        /// Declaration cache, keyed by article, that napraviDeklaraciju reads and the printing loop
        /// writes registrations back to.
        /// </summary>
        private AktivneDeklaracijePrijema ad = null;
        private bool runPrinting;
        private Thread printingThread;
        /// <summary>
        /// Raised when the "Očitane Etikete" button is released; the host decides what to show.
        /// </summary>
        public event EventHandler prikaziEtikete;
        /// <summary>
        /// Raised from the pallet menu with the current pallet's plID, or null when no pallet is
        /// open.
        /// </summary>
        public event EventHandler<int?> prikaziPaletu;
        /// <summary>
        /// Declarations waiting for printing. The UI thread enqueues, the printing thread dequeues,
        /// so a concurrent queue is used.
        /// </summary>
        private ConcurrentQueue<DeklaracijaData> deklprint;
        /// <summary>
        /// When true, the form-level key handlers send keystrokes to bp and swallow them.
        /// setBCCapture is the only writer.
        /// </summary>
        private bool _capBC = false;
        /// <summary>
        /// Set on the first public Dispose call so the release steps there run once.
        /// </summary>
        private bool disposing;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadGridView rgv_listaP;
        private System.Windows.Forms.CheckBox cb_autoDeklaracije;
        private UIControls.AdvTextBoxes.AdvTextBox atb_brIsporuke;
        private System.Windows.Forms.Label label2;
        private Telerik.WinControls.UI.RadTextBoxControl txt_dobavljac;
        private Telerik.WinControls.RadThemeManager radThemeManager1;
        private ArtikalInfo artikalInfo1;
        private Telerik.WinControls.UI.RadContextMenuManager radCM;
        private Telerik.WinControls.UI.RadContextMenu rcm_ArtikalTXT;
        private Telerik.WinControls.UI.RadMenuHeaderItem radMenuHeaderItem1;
        private Telerik.WinControls.UI.RadMenuItem rmi_Nalepi;
        private Telerik.WinControls.UI.RadMenuItem rmi_Kopiraj;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem1;
        private Telerik.WinControls.UI.RadMenuItem rmi_brisi;
        private System.Windows.Forms.ContextMenuStrip cmTXT;
        private Telerik.WinControls.UI.RadDropDownButton drrb_akcije;
        private Telerik.WinControls.UI.RadMenuItem rmi_Resetuj;
        private Telerik.WinControls.UI.RadMenuItem rmi_zakljuci;
        private Telerik.WinControls.UI.RadButton btn_neslaganja;
        private Telerik.WinControls.UI.RadButton btn_ocitane;
        private Telerik.WinControls.UI.RadTextBox txt_artikal;
        private System.Windows.Forms.CheckBox cb_deljenjeDeklaracije;
        private Telerik.WinControls.EditorRootRadElement object_972e174f_d512_4b22_abaf_1624f444df45;
        private Telerik.WinControls.UI.RadDropDownButton rdb_palete;
        private Telerik.WinControls.UI.RadMenuItem rmi_zapocniPaletu;
        private Telerik.WinControls.UI.RadMenuItem rmi_zavrsiPaletu;
        private Telerik.WinControls.UI.RadMenuItem rmi_prikaziPaletu;
        private System.Windows.Forms.TableLayoutPanel tp_artikal_panel;

        /// <summary>
        /// Only the queue is created here; the worker objects are built in OnLoad, once the control
        /// sits on a form.
        /// </summary>
        public PrijemCTL()
        {
            InitializeComponent();
            deklprint = new ConcurrentQueue<DeklaracijaData>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The thread starts before ad exists. It only reaches ad after dequeuing an item, and
            // items are queued only after a scan, which follows OnLoad.
            startPrintingThread();
            // Must run before any scan: it hooks the parent form's keys and turns barcode capture
            // on.
            InitCTLS();
            ap = new AktivniPrijemi();
            aui = new AudioIndicator();
            bp = new BarCodeProcessor<PrijemiACR>();
            ad = new AktivneDeklaracijePrijema();
            // Every decoded barcode arrives here and goes on to procesuirajArtikalPoBC.
            bp.gotBarcode += bp_gotBarcode;
            
            //---- CODING FOR THE TELERIK CONTEXT MENUS SHOWUP
            radCM.SetRadContextMenu(this.txt_artikal, this.rcm_ArtikalTXT);
            // The menu is also set on the inner hosted text box, because right clicks inside the
            // text area reach that control and not the outer RadTextBox.
            radCM.SetRadContextMenu(((RadHostItem)txt_artikal.TextBoxElement.TextBoxItem).HostedControl, rcm_ArtikalTXT);
            ((RadHostItem)txt_artikal.TextBoxElement.TextBoxItem).HostedControl.ContextMenuStrip = this.cmTXT;
            
            // Focus starts on the scan field so the operator can begin scanning at once.
            txt_artikal.Focus();
            this.ActiveControl = txt_artikal;
        }

        /// <summary>
        /// Focus goes back to the scan field whenever the control is entered again.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            txt_artikal.Focus();
            this.ActiveControl = txt_artikal;
        }

        private void bp_gotBarcode(object sender, CPEventArgs e)
        {
            procesuirajArtikalPoBC(e.BarCode);
        }

        /// <summary>
        /// Posts one scanned code to the open receipts. A result marked as a real barcode is looked
        /// up by article ID; otherwise the raw text is tried as an article number. Success plays
        /// the OK sound, builds or queues a declaration, and refreshes the grid. Each failure
        /// clears the info panel, plays a sound and shows a message for its status.
        /// </summary>
        private void procesuirajArtikalPoBC(BarcodeCrossRef barcodeCrossRef)
        {
            // With no receipt loaded nothing is posted; the operator only gets the error sound and
            // a message.
            if (ap!=null&&ap.Prijemi!=null&&ap.Prijemi.Count>0)
            {
                Rezultat rez;
                if (barcodeCrossRef.gotBarkod)
                {
                    rez = ap.ubaciArtikal(barcodeCrossRef.artID);
                }
                else
                {
                    rez = ap.ubaciArtikalByArtNo(barcodeCrossRef.barkod);
                }

                if (rez.status==Rezultat.statusiRezultata.uspesno)
                {
                    soundOK();
                    //Printing section...
                    submitArtikal(barcodeCrossRef,rez);
                    sortByChangeT();
                    // When the result names a line, only that row is redrawn and made current;
                    // otherwise the whole grid is refreshed.
                    if (rez.entity!=null)
                    {
                        refreshGridRow(((PrijemKomplet)rez.entity).prijemRed.praID);
                    }
                    else
                    {
                        refreshGridData();
                    }
                }
                else
                {
                    ponistiPoljeArtikla();
                    // The system status means no receipt was open at the time of the call, so it
                    // gets the same message as the empty check above and skips the article lookup.
                    if (rez.status==Rezultat.statusiRezultata.system)
                    {
                        soundError();
                        prikaziPoruku("Pre čekiranja artikala se mora otvoriti neka prijemnica.");
                        return;
                    }
                    
                    var art = ArtikalLookup.lookupArtikal(barcodeCrossRef.artID);
                    // Text is "article - description", or empty when the lookup finds nothing; it
                    // only fills the messages below.
                    string artikal = (art==null?"":$"{art.artikal} - {art.opis}");

                    soundInvalid();
                    switch (rez.status)
                    {
                        case Rezultat.statusiRezultata.zabranjenoUnosaNijeNaListiZaPrijem:
                            prikaziPoruku("Očitani artikal " + artikal + " nije na listi za prijem.");
                            break;
                        case Rezultat.statusiRezultata.zabranjenoUnosaVecaKolicinaOdPotrebne:
                            prikaziPoruku("Za očitani artikal " + artikal + " se ne može ubaciti veća količina od tražene.");
                            break;
                        case Rezultat.statusiRezultata.zabranjenoUnosaNeslaganjeKolicinaPD:
                            prikaziPoruku("Za očitani artikal " + artikal + " je došlo do greške prilikom ažuriranja količina zbog toga što se ne slažu količine na paleti.\n\r" + rez.poruka);
                            break;
                        case Rezultat.statusiRezultata.zabranjenoUnosaPaletaNullPD:
                            prikaziPoruku("Došlo je do greške prilikom ažuriranja količina zbog toga što nije odabrana paleta.\n\r" + rez.poruka);
                            break;
                        default:
                            prikaziPoruku("Za očitani artikal " + artikal + " je došlo do greške prilikom ažuriranja količina zbog toga što nije odabrana paleta.\n\r" + rez.poruka);
                            break;
                    }
                }
            }
            else
            {
                soundError();
                prikaziPoruku("Pre čekiranja artikala se mora otvoriti neka prijemnica.");
            }
        }

        /// <summary>
        /// Uses the article's packing factor as the copy count.
        /// </summary>
        private DeklaracijaData napraviDeklaraciju(BarcodeCrossRef barcodeCrossRef,PrijemKomplet prk)
        {
            return napraviDeklaraciju(barcodeCrossRef, prk,null);
        }

        /// <summary>
        /// Fills in the cached declaration for the line's article, or returns null when the cache
        /// has none. The barcode fields change only when a barcode is given. Copies come from
        /// kolicina, or the packing factor when kolicina is null. Convert.ToInt16 rounds to the
        /// nearest whole number, so 2.5 gives 2 and 3.5 gives 4. A null factor gives 0 copies, and
        /// anything above 32767 throws.
        /// </summary>
        private DeklaracijaData napraviDeklaraciju(BarcodeCrossRef barcodeCrossRef, PrijemKomplet prk,decimal? kolicina)
        {
            var result = ad.getDeklaracijaByArtID(prk.art.artID);
            if (result!=null)
            {
                if (barcodeCrossRef!=null)
                {
                    result.bkID = barcodeCrossRef.barkodID;
                    result.barkodstr = barcodeCrossRef.barkod;
                }

                if (kolicina == null)
                {
                    kolicina = prk.art.faktorp;
                }

                result.praID = prk.prijemRed.praID;
                result.brojKopija = Convert.ToInt16(kolicina);
                // Copies the "Deljenje deklaracija" checkbox state at the moment the declaration
                // is built, not when it is printed.
                result.deljena = cb_deljenjeDeklaracije.Checked;
            }
            return result;
        }

        /// <summary>
        /// A null declaration (no cache entry) is dropped here, so nothing is printed for that
        /// article.
        /// </summary>
        private void printDeklaracija(DeklaracijaData deklaracija)
        {
            if (deklaracija != null)
            {
                deklprint.Enqueue(deklaracija);
            }
        }

        /// <summary>
        /// Hooks the parent form's key events with KeyPreview on, so the form sees every keystroke
        /// before the focused child does. That is how scans are captured wherever focus is. If the
        /// control is not yet on a form, no keys are hooked.
        /// </summary>
        private void InitCTLS()
        {
            initForm = this.FindForm();
            if (initForm!=null)
            {
                initForm.KeyPreview = true;
                initForm.KeyPress += initForm_KeyPress;
                initForm.KeyUp += initForm_KeyUp;
                initForm.KeyDown += initForm_KeyDown;
            }

            atb_brIsporuke.CaptureSignal += atb_brIsporuke_CaptureSignal;
            atb_brIsporuke.ReleaseSignal += atb_brIsporuke_ReleaseSignal;
            rgv_listaP.CellBeginEdit += rgv_listaP_CellBeginEdit;
            rgv_listaP.CellValidating += rgv_listaP_CellValidating;
            rgv_listaP.CellEndEdit += rgv_listaP_CellEndEdit;
            setBCCapture(true);
        }

        /// <summary>
        /// Always clears the scan field. When turning capture on it also focuses the field and
        /// makes the two buttons unfocusable, so clicking them does not pull focus away.
        /// </summary>
        private void setBCCapture(bool capture) {
            _capBC = capture;
            txt_artikal.Text = "";
            if (capture)
            {
                txt_artikal.Focus();
                btn_ocitane.Focusable = btn_neslaganja.Focusable = false;
            }
        }

        /// <summary>
        /// Runs when the delivery number box releases input. It loads only text that changed and
        /// has not been handled; handled is set before loading, so a second release does not load
        /// again. On any error the box is cleared and the message shown. unlockAll runs in every
        /// case, so the other controls never stay disabled.
        /// </summary>
        private void processTXTchange(AdvTextBox txtbox) {
            try
            {
                if (txtbox.changed&&!txtbox.handled)
                {
                    txtbox.handled = true;
                    loadPrijem(txtbox.Text);
                }
            }
            catch (Exception ex)
            {
                txtbox.Text = "";
                prikaziPoruku(ex.Message);
            }
            finally {
                unlockAll();
            }
        }

        /// <summary>
        /// Loads the orders for a delivery number. The IDs of the active receipts then refresh the
        /// barcode cache and the declaration cache before the grid is rebound, so the next scan
        /// sees the new receipts. The supplier box shows "number - name" from the first loaded
        /// receipt's header, or stays empty.
        /// </summary>
        private string[] loadPrijem(string brojIsporukeDob) {
            string[] result = null;
            try
            {
                if (ap==null)
                {
                    ap = new AktivniPrijemi();
                }
                artikalInfo1.Clear();
                result = ap.loadOrders(brojIsporukeDob);
                var activeIds = ap.getAktivneIDovePrijema().ToArray();
                bp.updateCache(activeIds);
                ad.loadDeklaracijeCache(activeIds);
                rgv_listaP.DataSource = ap.getAllLines();

                var dobavljac = "";
                if (ap.Prijemi!=null && ap.Prijemi.Count>0) {
                    PrijemiSignalling sig = ap.Prijemi.FirstOrDefault().Value;
                    if (sig.PrijemiHederi != null) {
                        dobavljac = sig.PrijemiHederi.brojDobavljaca + " - " + sig.PrijemiHederi.imeDobavljaca;
                    }
                }
                txt_dobavljac.Text = dobavljac;
            }
            catch (Exception ex)
            {
                // Errors go back to processTXTchange, which shows them.
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Prints the list of missing items only when it has entries. The PDF name is "LSN " plus
        /// the first entry's delivery number; incrementFileName receives the current time with it.
        /// The report is printed and saved, then offered to saveToShare.
        /// </summary>
        private void printLookupList() {
            if (ap!=null) {
                var lista = ap.listaNedostajucih();
                if (lista!=null && lista.Any()) {
                    using (var ltp = new ListaNeslaganjaStub())
                    {
                        var fileName = MSWData.FileIO.FileUtils.incrementFileName($"LSN {lista.FirstOrDefault().brojIsporukeDob}.pdf", DateTime.Now);
                        ltp.LoadReport(lista, DateTime.Now);
                        ltp.PrintAndSave(fileName, Preferences.documentPrinter);
                        ltp.Dispose();
                        saveToShare(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then closes the lists and orders, refreshes the grid and clears
        /// the delivery and article fields. Grid layout and updates are suspended before the
        /// question and resumed after it, whatever the answer.
        /// </summary>
        private void potvrdiListu() {
            if (ap!=null)
            {
                rgv_listaP.SuspendLayout();
                rgv_listaP.SuspendUpdate();

                if (DaNeDijalog.Show("Da li ste sigurni da želite da potvrdite listu?","Potvrda liste.")== DialogResult.Yes)
                {
                    ap.zakljuciListe();
                    ap.closeOrders();
                    refreshGridData();
                    atb_brIsporuke.Text = "";
                    ponistiPoljeArtikla();
                }

                rgv_listaP.ResumeLayout();
                rgv_listaP.ResumeUpdate();
            }
        }

        /// <summary>
        /// Uploads only when the preference is set. Upload errors are shown in a dialog and not
        /// passed on, so a network failure does not stop the caller.
        /// </summary>
        private void saveToShare(string filename)
        {
            try
            {
                if (Preferences.SaljiNaShare)
                {
                    using (MSWComms.NetShareSync syc = new MSWComms.NetShareSync(Preferences.dataPath, Preferences.NetPath, Preferences.NetHost, Preferences.NetUser, Preferences.NetPass))
                    {
                        syc.UploadFile(filename, false);
                    }
                }
            }
            catch (Exception ex)
            {
                InfoDijalog.Show("Pojavio se problem prilikom slanja fajla u mrežno skladište. \n\r" + ex.Message,"Problem na mreži!");
            }
        }

        /// <summary>
        /// After confirmation, sets the received quantities of the loaded lines to zero through ap;
        /// the question quotes the "primljeno" column's header text.
        /// </summary>
        protected void resetCounterColumns() {
            if (ap!=null)
            {
                if (DaNeDijalog.Show("Da li zaista želite da na nulu postavite\n\r polje \"" + rgv_listaP.Columns["primljeno"].HeaderText + "\"?", "Reset količina.") == DialogResult.Yes)
                {
                    rgv_listaP.BeginUpdate();
                    ap.resetKolicina();
                    rgv_listaP.EndUpdate();
                    this.refreshGridData();
                }
            }
        }

        /// <summary>
        /// Opens the pallet scan dialog only when no pallet is open and a supplier delivery ID is
        /// known; otherwise it reports that a pallet is already in progress. A confirmed dialog
        /// loads that pallet and shows its reference in the info panel.
        /// </summary>
        private void ZapocniPaletu()
        {
            try
            {
                if (ap.Paleta==null && ap.priDobID.HasValue)
                {
                    SkenirajPaletu sp = new SkenirajPaletu(ap.priDobID.Value) { StartPosition=FormStartPosition.CenterParent};
                    if (sp.ShowDialog()==DialogResult.OK)
                    {
                        ap.ucitajPaletu(sp.plID);
                        if (ap.Paleta!=null)
                        {
                            artikalInfo1.BrojPalete = ap.Paleta.palletReference;
                        }
                    }
                    sp.Dispose();
                }
                else
                {
                    prikaziPoruku("Paleta je već u obradi.");
                }
            }
            catch (Exception ex)
            {
                prikaziPoruku("Došlo je do problema prilikom započinjanja palete.\n\r" + ExceptionProcessing.ExtractMessage(ex));
            }
        }

        /// <summary>
        /// Closes the open pallet and clears its reference from the info panel; with no open pallet
        /// only a message is shown.
        /// </summary>
        private void ZatvoriPaletu()
        {
            try
            {
                if (ap.Paleta != null)
                {
                    ap.zatvoriPaletu();
                    artikalInfo1.BrojPalete = null;
                }
                else
                {
                    prikaziPoruku("Ni jedna paleta nije u obradi.");
                }
            }
            catch (Exception ex)
            {
                prikaziPoruku("Došlo je do problema prilikom zatvaranja palete.\n\r" + ExceptionProcessing.ExtractMessage(ex));
            }
        }
        /// <summary>
        /// Clears the article info panel but keeps the open pallet's reference, or null, on it.
        /// Calls from another thread are re-posted to the UI thread. Before the handle exists the
        /// work runs inline.
        /// </summary>
        private void ponistiPoljeArtikla()
        {
            if (this.IsHandleCreated && artikalInfo1.InvokeRequired)
            {
                ponistiPoljeArtiklaDELG del = new ponistiPoljeArtiklaDELG(ponistiPoljeArtikla);
                this.BeginInvoke(del);
            }
            else
            {
                this.artikalInfo1.Clear();
                artikalInfo1.BrojPalete = ap?.Paleta?.palletReference;
            }
        }

        /// <summary>
        /// Shows the last posted article in the info panel, marshalled to the UI thread the same
        /// way as ponistiPoljeArtikla.
        /// </summary>
        private void azurirajPoljeArtikla(decimal? faktorp, decimal? kolicina, string barkodstr, string artikal, string opis)
        {
            
            if (this.IsHandleCreated && artikalInfo1.InvokeRequired)
            {
                azurirajPoljeArtiklaDELG del = new azurirajPoljeArtiklaDELG(azurirajPoljeArtikla);
                this.BeginInvoke(del, new object[] { faktorp, kolicina, barkodstr, artikal, opis });
            }
            else
            {
                this.artikalInfo1.Barkod = barkodstr;
                this.artikalInfo1.Artikal = artikal;                
                this.artikalInfo1.Faktor = faktorp;
                this.artikalInfo1.Kolicina = kolicina;
                this.artikalInfo1.Opis = opis;
            }
        }

        /// <summary>
        /// Used for manual quantity raises from the grid. The article's best barcode is looked up,
        /// and may be null, in which case the declaration keeps its cached barcode. kolicina is the
        /// raise, so raising 3 to 5 asks for 2 copies. The checkbox decides between queueing for
        /// print and registering only.
        /// </summary>
        private void submitArtikal(PrijemKomplet prk,decimal kolicina) {
            var barkod = bp.findBestBarcodeForArtID(prk.art.artID);
            if (cb_autoDeklaracije.Checked)
            {
                printDeklaracija(napraviDeklaraciju(barkod, prk, kolicina));
            }
            else
            {
                ad.registrujDeklaraciju(napraviDeklaraciju(barkod,prk,kolicina));
            }
            azurirajPoljeArtikla(prk.art.faktorp, kolicina, barkod?.barkod, prk.art.artikal, prk.art.opis);
        }

        /// <summary>
        /// Used after a scan. When the scanned text was not a real barcode, the article's best
        /// known barcode stands in for it on the declaration and in the info panel. A result with
        /// no line or no article clears the panel instead.
        /// </summary>
        private void submitArtikal(BarcodeCrossRef barkod,Rezultat rez)
        {
            if (rez.status == Rezultat.statusiRezultata.uspesno)
            {
                PrijemKomplet prk = (PrijemKomplet)rez.entity;
                if (prk != null && prk.art!=null )
                {
                    BarcodeCrossRef barcode;
                    if (!barkod.gotBarkod)
                    {
                        barcode = bp.findBestBarcodeForArtID(prk.art.artID);
                        if (cb_autoDeklaracije.Checked)
                        {
                            printDeklaracija(napraviDeklaraciju(barcode, prk));
                        }
                        else
                        {
                            ad.registrujDeklaraciju(napraviDeklaraciju(barcode, prk));
                        }
                    }
                    else
                    {
                        barcode = barkod;
                        if (cb_autoDeklaracije.Checked)
                        {
                            printDeklaracija(napraviDeklaraciju(barcode, prk));
                        }
                        else
                        {
                            ad.registrujDeklaraciju(napraviDeklaraciju(barcode, prk));
                        }                        

                    }
                    azurirajPoljeArtikla(prk.art.faktorp, rez.kolicina, barcode?.barkod, prk.art.artikal, prk.art.opis);
                }
                else {
                    ponistiPoljeArtikla();
                }


            }
            else
            {
                ponistiPoljeArtikla();
            }
        }

        private void submitArtikal(Rezultat rez)
        {
            submitArtikal(null, rez);
        }

        /// <summary>
        /// Adds a newest-first sort on the last change time only when the grid has no sort yet, so
        /// a sort the user chose is kept, and the just-changed row rises to the top.
        /// </summary>
        protected void sortByChangeT() {
            if (rgv_listaP.SortDescriptors.Count==0)
            {
                if (this.IsHandleCreated && rgv_listaP.InvokeRequired)
                {
                    sortByChangeTDelg del = new sortByChangeTDelg(sortByChangeT);
                    this.BeginInvoke(del);
                }
                else
                {
                    rgv_listaP.SortDescriptors.Insert(0,new Telerik.WinControls.Data.SortDescriptor("tlastchange", System.ComponentModel.ListSortDirection.Descending));
                }
            }
        }

        /// <summary>
        /// Redraws all rows and refits the column widths; marshalled to the UI thread when needed.
        /// </summary>
        protected void refreshGridData() {
            if (this.IsHandleCreated && rgv_listaP.InvokeRequired)
            {
                refreshGridDataDelg del = new refreshGridDataDelg(refreshGridData);
                this.BeginInvoke(del);
            }
            else
            {
                rgv_listaP.MasterTemplate.Refresh();
                rgv_listaP.BestFitColumns();
            }
        }

        /// <summary>
        /// Scans the rows for the first one whose line has this praID, redraws it, scrolls to it
        /// and makes it current. If no row matches, nothing happens.
        /// </summary>
        protected void refreshGridRow(int praID) {
            if (this.IsHandleCreated && rgv_listaP.InvokeRequired)
            {
                refreshGridRowDelg del = new refreshGridRowDelg(refreshGridRow);
                this.BeginInvoke(del, new object[] { praID});
            }
            else {
                foreach (GridViewRowInfo item in rgv_listaP.Rows)
                {
                    if (((PrijemKomplet)item.DataBoundItem).prijemRed.praID==praID)
                    {
                        item.InvalidateRow();
                        item.EnsureVisible();
                        item.IsCurrent = true;
                        break;
                    }              
                }
            }
        }

        /// <summary>
        /// Release means the delivery box has finished taking input, so the typed number is
        /// processed.
        /// </summary>
        private void atb_brIsporuke_ReleaseSignal(object sender, EventArgs e)
        {
            processTXTchange((AdvTextBox)sender);
        }

        /// <summary>
        /// While the delivery box captures input, the other controls are disabled and barcode
        /// capture is off.
        /// </summary>
        private void atb_brIsporuke_CaptureSignal(object sender, EventArgs e)
        {
            lockOthers((Control)sender);
        }

        /// <summary>
        /// Enter is sent to the processor as '\r'. It is the only path by which a carriage return
        /// reaches it, because KeyPress passes on only letters, digits and '-'.
        /// </summary>
        private void initForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (_capBC)
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
                {
                    bp.processCharacter('\r');
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Delete or Backspace clears the whole scan buffer, not one character; the field is
        /// refreshed from the now empty buffer.
        /// </summary>
        private void initForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (_capBC)
            {
                try
                {
                    if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                    {
                        bp.clearBuffer();
                        txt_artikal.Text = bp.getBuffer();
                        e.Handled = true;
                    }
                }
                catch (Exception ex)
                {
                    logError(new Exception("Barkod procesor je u nedefinisanom stanju.",ex));
                }
            }
        }

        /// <summary>
        /// While capturing, every key press is swallowed so no control receives it. Only letters,
        /// digits and '-' go to the buffer, and the scan field always mirrors the buffer.
        /// </summary>
        private void initForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_capBC)
            {
                var ch = e.KeyChar;
                if (char.IsLetterOrDigit(ch) || ch == '-')
                {
                    bp.processCharacter(ch);
                }
                e.Handled = true;
                txt_artikal.Text = bp.getBuffer();
            }
        }

        /// <summary>
        /// Editing a cell turns capture off so typed digits reach the cell editor. The line's data
        /// is refreshed from ap first, so the edit starts from current values.
        /// </summary>
        private void rgv_listaP_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            setBCCapture(false);
            if (e.Row.DataBoundItem != null)
            {
                var prkop = (PrijemKomplet)e.Row.DataBoundItem;
                if (ap!=null)
                {
                    ap.osveziPodatkeLinije(prkop);
                    e.Row.InvalidateRow();
                }
            }
        }

        /// <summary>
        /// Capture returns when the edit ends, whether or not it was accepted.
        /// </summary>
        private void rgv_listaP_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            setBCCapture(true);                    
        }

        /// <summary>
        /// Checks and applies a manual change to the received quantity. A value above the ordered
        /// quantity or below zero is refused and the line's received value and delta are set back.
        /// An accepted value is posted as the difference from the old cell value: going from 3 to 5
        /// of 10 posts +2 and builds a declaration for 2 copies. A lowered value posts a negative
        /// delta and only clears the info panel. Parsing uses the current culture.
        /// </summary>
        private void rgv_listaP_CellValidating(object sender, CellValidatingEventArgs e)
        {
            
            if (e.ActiveEditor!= null && e.Value!=null && e.Column.Name=="primljeno")
            {
                var prk = (PrijemKomplet)e.Row.DataBoundItem;
                var cell = e.Row.Cells[e.ColumnIndex];
                var potrebno = e.Row.Cells["potrebnoDec"].Value;
                // Line value before the edit, used to put the line back when the change is
                // refused.
                var oldValue = prk?.prijemRed.primljeno??0;
                if (decimal.TryParse(e.Value.ToString(), out decimal val) && potrebno != null && decimal.TryParse(potrebno.ToString(), out decimal potrebnoDec))
                {
                    if (val > potrebnoDec)
                    {
                        e.Cancel = true;
                        prk.primljenoDelta = default(decimal);
                        prk.prijemRed.primljeno = oldValue;
                        soundInvalid();
                        e.Row.ErrorText =
                        cell.ErrorText = "Ne može se primiti više nego što je navedeno u prijemnici.";
                    }
                    else
                   if (val < 0)
                    {
                        e.Cancel = true;
                        prk.primljenoDelta = default(decimal);
                        prk.prijemRed.primljeno = oldValue;
                        soundInvalid();
                        e.Row.ErrorText = 
                        cell.ErrorText = "Pogrešno je uneti količinu manju od nule.";
                    }
                    else {
                        cell.ErrorText = "";
                        e.Row.ErrorText = "";
                        if (ap != null)
                        {
                            // A null old cell value counts as zero, so a first entry of 4 posts a
                            // delta of 4.
                            var oldValueDec = e.OldValue == null ? 0M : Convert.ToDecimal(e.OldValue);
                            var delta = val - oldValueDec;
                            var result = ap.azurirajArtikal(prk, delta);

                            if (result.status == Rezultat.statusiRezultata.uspesno)
                            {
                                //Printing section...
                                if (delta>0)
                                {
                                    submitArtikal(prk, delta);
                                }
                                else
                                {
                                    ponistiPoljeArtikla();
                                }                                
                            }
                            else
                            {
                                // Both branches show the same message with the text returned by
                                // ap.
                                switch (result.status)
                                {
                                    case Rezultat.statusiRezultata.zabranjenoUnosaNemaPrimljenoPD:
                                        prikaziPoruku("Za očitani artikal " + prk.art.artikal + " je došlo do greške prilikom ažuriranja količina.\n\r" + result.poruka);
                                        break;
                                    default:
                                        prikaziPoruku("Za očitani artikal " + prk.art.artikal + " je došlo do greške prilikom ažuriranja količina.\n\r" + result.poruka);
                                        break;
                                }
                                // A refused update puts the line back, redraws the row and cancels
                                // the edit so the cell keeps its old value.
                                prk.primljenoDelta = default(decimal);
                                prk.prijemRed.primljeno = oldValue;
                                ponistiPoljeArtikla();
                                e.Cancel = true;
                                e.Row.InvalidateRow();
                                soundError();
                            }
                        }

                    }
                }
                else
                {
                    // Reached when the new value or the ordered quantity does not parse as a
                    // decimal, or the ordered quantity is null.
                    soundError();
                    e.Cancel = true;
                    e.Row.ErrorText = "Vrednosti polja nisu adekvatno prevedene u decimalne vrednosti.";
                }
            }
        }

        /// <summary>
        /// Any running printing thread is stopped first, so only one loop drains the queue. The run
        /// flag is set before the start, so the loop does not exit at once.
        /// </summary>
        private void startPrintingThread()
        {
            stopPrintingThread();
            printingThread = new Thread(new ThreadStart(deklaracijePrintingLoop));
            runPrinting = true;
            printingThread.Start();
        }

        /// <summary>
        /// Runs until runPrinting is cleared, draining the queue about every 100 ms. Each item gets
        /// a new report object, is printed to the label printer under a name with a running
        /// counter, and is then registered with ad. Registration and the counter step happen even
        /// when printing fails.
        /// </summary>
        private void deklaracijePrintingLoop()
        {
            var redniBroj = 0;
            while (runPrinting)
            {
                ar.WaitOne();
                try
                {
                    while (!deklprint.IsEmpty)
                    {
                        using (DeklaracijaStub ds = new DeklaracijaStub())
                        {
                            DeklaracijaData di;
                            // Waits until the dequeue succeeds; only this thread removes items, so
                            // the queue is not empty here.
                            while (!deklprint.TryDequeue(out di)) {
                                Thread.Sleep(10);
                            }
                            try
                            {
                                ds.Print(di, "deklaracija" + redniBroj++, Preferences.labelPrinter);
                            }
                            catch (Exception ex)
                            {
                                // A failed print is reported and the loop goes on. prikaziPoruku
                                // posts the message to the UI thread without waiting for it.
                                prikaziPoruku("Došlo je do problema prilikom štampe deklaracije za artikal: " + di.artikal + ", sa barkodom: " + di.barkodstr + " \n\r" + ex.Message);
                            }
                            if (ad != null)
                            {
                                ad.registrujDeklaraciju(di);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reported like a failed print; the loop goes on.
                    prikaziPoruku("Pojavio se problem prilikom štampe deklaracija.\n\r" + ExceptionProcessing.ExtractMessage(ex));
                }
                finally
                {
                    ar.Set();
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Clears the run flag and waits for the loop to finish its current drain, so the caller
        /// blocks until queued declarations already being printed are done.
        /// </summary>
        private void stopPrintingThread()
        {
            if (printingThread!=null) {
                runPrinting = false;
                printingThread.Join();
                printingThread = null;
            }
        }

        /// <summary>
        /// Removes every handler that OnLoad and InitCTLS attached, and turns the form's KeyPreview
        /// back off.
        /// </summary>
        protected void disposeCTLS()
        {
            if (bp != null)
            {
                bp.gotBarcode -= bp_gotBarcode;
            }
            atb_brIsporuke.CaptureSignal -= atb_brIsporuke_CaptureSignal;
            atb_brIsporuke.ReleaseSignal -= atb_brIsporuke_ReleaseSignal;
            if (initForm!=null)
            {
                initForm.KeyPreview = false;
                initForm.KeyPress -= initForm_KeyPress;
                initForm.KeyUp -= initForm_KeyUp;
                initForm.KeyDown -= initForm_KeyDown;
            }
            rgv_listaP.CellBeginEdit -= rgv_listaP_CellBeginEdit;
            rgv_listaP.CellValidating -= rgv_listaP_CellValidating;
            rgv_listaP.CellEndEdit -= rgv_listaP_CellEndEdit;
        }

        /// <summary>
        /// Guarded by the disposing field, so repeated calls release bp, aui, ap and ad only once.
        /// The printing thread is stopped first, as it uses ad. Handlers are detached before their
        /// sources are disposed. The base call always passes true here because the field was just
        /// set.
        /// </summary>
        public new void Dispose()
        {
            if (!disposing)
            {
                disposing = true;
                stopPrintingThread();
                disposeCTLS();
                if (bp!=null)
                {
                    bp.Dispose();
                    bp = null;
                }
                if (aui!=null)
                {
                    aui.Dispose();
                    aui = null;
                }
                if (ap!=null)
                {
                    ap.Dispose();
                    ap = null;
                }
                if (ad!=null)
                {
                    ad.Dispose();
                    ad = null;
                }
                if (disposing && (components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stops the printing thread first, then continues through the public Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            stopPrintingThread();
            this.Dispose();
        }

        /// <summary>
        /// Uses BeginInvoke, so a background caller does not wait for the dialog, nor for a UI
        /// thread that is waiting for it.
        /// </summary>
        private void prikaziPoruku(string poruka)
        {
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                prikaziPorukuDelg del = new prikaziPorukuDelg(prikaziPoruku);
                this.BeginInvoke(del, new object[] { poruka });
            }
            else {
                InfoDijalog.Show(poruka, "Greška!");
            }
        }

        /// <summary>
        /// Disables every direct child of this control except the one named like the given control
        /// and any Label, and turns barcode capture off so scans do not post while that control has
        /// input.
        /// </summary>
        protected void lockOthers(Control control)
        {
            if (this.IsHandleCreated && control.InvokeRequired)
            {
                lockOthersDelegate del = new lockOthersDelegate(lockOthers);
                this.BeginInvoke(del, new object[] { control });
            }
            else {
                setBCCapture(false);
                foreach (Control item in this.Controls)
                {
                    if (item.Name!=control.Name&&item.GetType().Name!="Label")
                    {
                        item.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes lockOthers: capture back on, all direct children enabled, focus back on the scan
        /// field.
        /// </summary>
        protected void unlockAll()
        {
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                unlockAllDelegate del = new unlockAllDelegate(unlockAll);
                this.BeginInvoke(del);
            }
            else {
                setBCCapture(true);
                foreach (Control item in this.Controls)
                {
                    item.Enabled = true;
                }
                txt_artikal.Focus();
            }
        }

        private void soundError()
        {
            aui.playSound(AudioIndicator.SOUNDS.error);
        }

        private void soundOK()
        {
            aui.playSound(AudioIndicator.SOUNDS.OK);
        }

        private void soundInvalid()
        {
            aui.playSound(AudioIndicator.SOUNDS.invalid);
        }

        /// <summary>
        /// Shows only the outer exception's message in a message box.
        /// </summary>
        private void logError(Exception exception)
        {
            MessageBox.Show(exception.Message);
        }

        private void rmi_Resetuj_Click(object sender, EventArgs e)
        {
            this.resetCounterColumns();
        }

        private void rmi_zakljuci_Click(object sender, EventArgs e)
        {
            potvrdiListu();
        }

        private void btn_neslaganja_MouseUp(object sender, MouseEventArgs e)
        {
            printLookupList();
        }

        private void btn_ocitane_MouseUp(object sender, MouseEventArgs e)
        {
            OnPrikaziEtikete();
        }

        protected void OnPrikaziEtikete()
        {
            prikaziEtikete?.Invoke(this,new EventArgs());
        }

        /// <summary>
        /// The value is null when there is no loader or no open pallet.
        /// </summary>
        protected void OnPrikaziPaletu() {
            prikaziPaletu?.Invoke(this, ap?.Paleta?.plID);
        }

        private void etkCallback(IAsyncResult iar)
        {
            ((EventHandler)iar.AsyncState).EndInvoke(iar);
        }

        /// <summary>
        /// Run as the pallet menu opens, so the items match the current state: start is enabled
        /// only with no open pallet; close and show only with one.
        /// </summary>
        private void UpdatePaleteMIStatuses() {
            var cond = (ap != null && ap.Paleta != null);
            rmi_prikaziPaletu.Enabled = cond;
            rmi_zapocniPaletu.Enabled = !cond;
            rmi_zavrsiPaletu.Enabled = cond;
        }

        private void rmi_prikaziPaletu_Click(object sender, EventArgs e)
        {
            OnPrikaziPaletu();
        }

        /// <summary>
        /// A pallet can be started only while at least one receipt is loaded.
        /// </summary>
        private void rmi_zapocniPaletu_Click(object sender, EventArgs e)
        {
            if (ap.Prijemi!=null && ap.Prijemi.Count>0) {
                ZapocniPaletu();
            }
        }

        private void rmi_zavrsiPaletu_Click(object sender, EventArgs e)
        {
            ZatvoriPaletu();
        }

        private void rdb_palete_DropDownOpening(object sender, EventArgs e)
        {
            UpdatePaleteMIStatuses();
        }

        /// <summary>
        /// Designer layout. Grid columns bind by FieldName paths on each line object, and the code
        /// finds them by Name ("primljeno", "potrebnoDec", "tlastchange"). "primljeno" is the only
        /// editable column; the received value shows in blue below the ordered amount and in green
        /// when equal. Rows cannot be added or deleted, and the menu items' events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewDateTimeColumn gridViewDateTimeColumn1 = new Telerik.WinControls.UI.GridViewDateTimeColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCalculatorColumn gridViewCalculatorColumn1 = new Telerik.WinControls.UI.GridViewCalculatorColumn();
            Telerik.WinControls.UI.ExpressionFormattingObject expressionFormattingObject13 = new Telerik.WinControls.UI.ExpressionFormattingObject();
            Telerik.WinControls.UI.ExpressionFormattingObject expressionFormattingObject14 = new Telerik.WinControls.UI.ExpressionFormattingObject();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition3 = new Telerik.WinControls.UI.TableViewDefinition();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rgv_listaP = new Telerik.WinControls.UI.RadGridView();
            this.cb_autoDeklaracije = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_dobavljac = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.cmTXT = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.radMenuHeaderItem1 = new Telerik.WinControls.UI.RadMenuHeaderItem();
            this.rmi_Nalepi = new Telerik.WinControls.UI.RadMenuItem();
            this.rmi_Kopiraj = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem1 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.rmi_brisi = new Telerik.WinControls.UI.RadMenuItem();
            this.radCM = new Telerik.WinControls.UI.RadContextMenuManager();
            this.txt_artikal = new Telerik.WinControls.UI.RadTextBox();
            this.rcm_ArtikalTXT = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.drrb_akcije = new Telerik.WinControls.UI.RadDropDownButton();
            this.rmi_Resetuj = new Telerik.WinControls.UI.RadMenuItem();
            this.rmi_zakljuci = new Telerik.WinControls.UI.RadMenuItem();
            this.btn_neslaganja = new Telerik.WinControls.UI.RadButton();
            this.btn_ocitane = new Telerik.WinControls.UI.RadButton();
            this.cb_deljenjeDeklaracije = new System.Windows.Forms.CheckBox();
            this.object_972e174f_d512_4b22_abaf_1624f444df45 = new Telerik.WinControls.EditorRootRadElement();
            this.rdb_palete = new Telerik.WinControls.UI.RadDropDownButton();
            this.rmi_zapocniPaletu = new Telerik.WinControls.UI.RadMenuItem();
            this.rmi_zavrsiPaletu = new Telerik.WinControls.UI.RadMenuItem();
            this.rmi_prikaziPaletu = new Telerik.WinControls.UI.RadMenuItem();
            this.tp_artikal_panel = new System.Windows.Forms.TableLayoutPanel();
            this.artikalInfo1 = new ArtikalInfo();
            this.atb_brIsporuke = new UIControls.AdvTextBoxes.AdvTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.rgv_listaP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgv_listaP.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_dobavljac)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_artikal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drrb_akcije)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_neslaganja)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_ocitane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdb_palete)).BeginInit();
            this.tp_artikal_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.atb_brIsporuke)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Očitani barkod:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 512);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(126, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Broj isporuke dobavljača:";
            // 
            // rgv_listaP
            // 
            this.rgv_listaP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgv_listaP.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.rgv_listaP.Cursor = System.Windows.Forms.Cursors.Default;
            this.rgv_listaP.EnableGestures = false;
            this.rgv_listaP.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rgv_listaP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rgv_listaP.HideSelection = true;
            this.rgv_listaP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rgv_listaP.Location = new System.Drawing.Point(0, 72);
            this.rgv_listaP.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.rgv_listaP.MasterTemplate.AllowAddNewRow = false;
            this.rgv_listaP.MasterTemplate.AllowColumnReorder = false;
            this.rgv_listaP.MasterTemplate.AllowDeleteRow = false;
            this.rgv_listaP.MasterTemplate.AutoGenerateColumns = false;
            this.rgv_listaP.MasterTemplate.ClipboardCopyMode = Telerik.WinControls.UI.GridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.rgv_listaP.MasterTemplate.ClipboardPasteMode = Telerik.WinControls.UI.GridViewClipboardPasteMode.Disable;
            gridViewDateTimeColumn1.EnableExpressionEditor = false;
            gridViewDateTimeColumn1.FieldName = "prijemRed.tlastchange";
            gridViewDateTimeColumn1.HeaderText = "Poslednja Promena";
            gridViewDateTimeColumn1.Name = "tlastchange";
            gridViewDateTimeColumn1.ReadOnly = true;
            gridViewDateTimeColumn1.Width = 48;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "prisig.brojPrijema";
            gridViewTextBoxColumn1.HeaderText = "Broj Porudžbine";
            gridViewTextBoxColumn1.MinWidth = 100;
            gridViewTextBoxColumn1.Name = "brojPrijema";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn1.Width = 131;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "prijemRed.brReda";
            gridViewTextBoxColumn2.HeaderText = "Br.Reda";
            gridViewTextBoxColumn2.MinWidth = 24;
            gridViewTextBoxColumn2.Name = "brReda";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn2.Width = 31;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            gridViewTextBoxColumn6.FieldName = "art.artikal";
            gridViewTextBoxColumn6.HeaderText = "Br.";
            gridViewTextBoxColumn6.MaxWidth = 110;
            gridViewTextBoxColumn6.MinWidth = 80;
            gridViewTextBoxColumn6.Name = "BrArtikla";
            gridViewTextBoxColumn6.ReadOnly = true;
            gridViewTextBoxColumn6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn6.Width = 105;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "prijemRed.potrebno";
            gridViewTextBoxColumn4.FormatInfo = new System.Globalization.CultureInfo("sr-Latn-RS");
            gridViewTextBoxColumn4.FormatString = "{0:0.00}";
            gridViewTextBoxColumn4.HeaderText = "Količina za prijem";
            gridViewTextBoxColumn4.MaxWidth = 110;
            gridViewTextBoxColumn4.MinWidth = 100;
            gridViewTextBoxColumn4.Name = "potrebnoDec";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn4.Width = 110;
            expressionFormattingObject13.CellBackColor = System.Drawing.Color.Empty;
            expressionFormattingObject13.CellForeColor = System.Drawing.Color.Blue;
            expressionFormattingObject13.Expression = "primljeno < potrebnoDec";
            expressionFormattingObject13.Name = "NewCondition";
            expressionFormattingObject13.RowBackColor = System.Drawing.Color.Empty;
            expressionFormattingObject13.RowForeColor = System.Drawing.Color.Empty;
            expressionFormattingObject14.CellBackColor = System.Drawing.Color.Empty;
            expressionFormattingObject14.CellForeColor = System.Drawing.Color.Green;
            expressionFormattingObject14.Expression = "primljeno = potrebnoDec";
            expressionFormattingObject14.Name = "NewCondition";
            expressionFormattingObject14.RowBackColor = System.Drawing.Color.Empty;
            expressionFormattingObject14.RowForeColor = System.Drawing.Color.Empty;
            gridViewCalculatorColumn1.ConditionalFormattingObjectList.Add(expressionFormattingObject13);
            gridViewCalculatorColumn1.ConditionalFormattingObjectList.Add(expressionFormattingObject14);
            gridViewCalculatorColumn1.EnableExpressionEditor = false;
            gridViewCalculatorColumn1.FieldName = "prijemRed.primljeno";
            gridViewCalculatorColumn1.FormatString = "{0:0.00}";
            gridViewCalculatorColumn1.HeaderText = "Količina očitana barkod čitačem";
            gridViewCalculatorColumn1.MaxWidth = 110;
            gridViewCalculatorColumn1.MinWidth = 100;
            gridViewCalculatorColumn1.Name = "primljeno";
            gridViewCalculatorColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewCalculatorColumn1.Width = 110;
            gridViewCalculatorColumn1.WrapText = true;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.FieldName = "jed.sifraJM";
            gridViewTextBoxColumn3.HeaderText = "Šifra jedinice mere";
            gridViewTextBoxColumn3.MaxWidth = 96;
            gridViewTextBoxColumn3.MinWidth = 64;
            gridViewTextBoxColumn3.Name = "sifraJM";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn3.Width = 83;
            gridViewTextBoxColumn3.WrapText = true;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "art.opis";
            gridViewTextBoxColumn5.HeaderText = "Opis";
            gridViewTextBoxColumn5.MinWidth = 120;
            gridViewTextBoxColumn5.Multiline = true;
            gridViewTextBoxColumn5.Name = "opis";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.Width = 157;
            gridViewTextBoxColumn5.WrapText = true;
            gridViewTextBoxColumn7.AllowGroup = false;
            gridViewTextBoxColumn7.AllowSort = false;
            gridViewTextBoxColumn7.EnableExpressionEditor = false;
            gridViewTextBoxColumn7.FieldName = "art.adrpolice";
            gridViewTextBoxColumn7.HeaderText = "Adresa";
            gridViewTextBoxColumn7.MinWidth = 64;
            gridViewTextBoxColumn7.Name = "adresa1";
            gridViewTextBoxColumn7.ReadOnly = true;
            gridViewTextBoxColumn7.VisibleInColumnChooser = false;
            gridViewTextBoxColumn7.Width = 83;
            gridViewTextBoxColumn8.AllowGroup = false;
            gridViewTextBoxColumn8.AllowSort = false;
            gridViewTextBoxColumn8.EnableExpressionEditor = false;
            gridViewTextBoxColumn8.FieldName = "art.adrpolice2";
            gridViewTextBoxColumn8.HeaderText = "Adresa 2";
            gridViewTextBoxColumn8.MinWidth = 64;
            gridViewTextBoxColumn8.Name = "adresa2";
            gridViewTextBoxColumn8.ReadOnly = true;
            gridViewTextBoxColumn8.VisibleInColumnChooser = false;
            gridViewTextBoxColumn8.Width = 149;
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewDateTimeColumn1);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn6);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn4);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewCalculatorColumn1);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn5);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn7);
            this.rgv_listaP.MasterTemplate.Columns.Add(gridViewTextBoxColumn8);
            this.rgv_listaP.MasterTemplate.EnableFiltering = true;
            this.rgv_listaP.MasterTemplate.ViewDefinition = tableViewDefinition3;
            this.rgv_listaP.Name = "rgv_listaP";
            this.rgv_listaP.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rgv_listaP.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 72, 240, 150);
            this.rgv_listaP.ShowGroupPanel = false;
            this.rgv_listaP.Size = new System.Drawing.Size(1086, 427);
            this.rgv_listaP.TabIndex = 10;
            this.rgv_listaP.TabStop = false;
            // 
            // cb_autoDeklaracije
            // 
            this.cb_autoDeklaracije.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_autoDeklaracije.AutoSize = true;
            this.cb_autoDeklaracije.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cb_autoDeklaracije.Location = new System.Drawing.Point(933, 506);
            this.cb_autoDeklaracije.Name = "cb_autoDeklaracije";
            this.cb_autoDeklaracije.Size = new System.Drawing.Size(153, 17);
            this.cb_autoDeklaracije.TabIndex = 15;
            this.cb_autoDeklaracije.Text = "Autom. štampa deklaracija:";
            this.cb_autoDeklaracije.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cb_autoDeklaracije.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(77, 539);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Dobavljač:";
            // 
            // txt_dobavljac
            // 
            this.txt_dobavljac.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txt_dobavljac.AutoSize = true;
            this.txt_dobavljac.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.txt_dobavljac.CausesValidation = false;
            this.txt_dobavljac.IsReadOnly = true;
            this.txt_dobavljac.Location = new System.Drawing.Point(137, 537);
            this.txt_dobavljac.MinimumSize = new System.Drawing.Size(160, 0);
            this.txt_dobavljac.Name = "txt_dobavljac";
            this.txt_dobavljac.RootElement.ControlBounds = new System.Drawing.Rectangle(137, 537, 160, 20);
            this.txt_dobavljac.RootElement.MinSize = new System.Drawing.Size(160, 0);
            this.txt_dobavljac.Size = new System.Drawing.Size(160, 19);
            this.txt_dobavljac.TabIndex = 18;
            this.txt_dobavljac.TabStop = false;
            this.txt_dobavljac.ThemeName = "ControlDefault";
            this.txt_dobavljac.WordWrap = false;
            // 
            // cmTXT
            // 
            this.cmTXT.Name = "cmTXT";
            this.cmTXT.Size = new System.Drawing.Size(61, 4);
            // 
            // radMenuHeaderItem1
            // 
            this.radMenuHeaderItem1.AccessibleDescription = "Akcije:";
            this.radMenuHeaderItem1.AccessibleName = "Akcije:";
            this.radMenuHeaderItem1.Name = "radMenuHeaderItem1";
            this.radMenuHeaderItem1.Text = "Akcije polja \"Filter broja\":";
            // 
            // rmi_Nalepi
            // 
            this.rmi_Nalepi.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_Nalepi.DescriptionText = "Unos teksta iz clipboarda";
            this.rmi_Nalepi.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_Nalepi.Name = "rmi_Nalepi";
            this.rmi_Nalepi.Text = "&Nalepi";
            // 
            // rmi_Kopiraj
            // 
            this.rmi_Kopiraj.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_Kopiraj.DescriptionText = "Kopiranje teksta u clipboard";
            this.rmi_Kopiraj.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_Kopiraj.Name = "rmi_Kopiraj";
            this.rmi_Kopiraj.Text = "&Kopiraj";
            // 
            // radMenuSeparatorItem1
            // 
            this.radMenuSeparatorItem1.Name = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Text = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rmi_brisi
            // 
            this.rmi_brisi.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_brisi.DescriptionText = "Brisanje sadržaja polja";
            this.rmi_brisi.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rmi_brisi.Name = "rmi_brisi";
            this.rmi_brisi.Text = "&Briši";
            // 
            // txt_artikal
            // 
            this.txt_artikal.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_artikal.ContextMenuStrip = this.cmTXT;
            this.txt_artikal.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.txt_artikal.Location = new System.Drawing.Point(14, 24);
            this.txt_artikal.Name = "txt_artikal";
            this.radCM.SetRadContextMenu(this.txt_artikal, this.rcm_ArtikalTXT);
            this.txt_artikal.Size = new System.Drawing.Size(252, 37);
            this.txt_artikal.TabIndex = 23;
            this.txt_artikal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // rcm_ArtikalTXT
            // 
            this.rcm_ArtikalTXT.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMenuHeaderItem1,
            this.rmi_Nalepi,
            this.rmi_Kopiraj,
            this.radMenuSeparatorItem1,
            this.rmi_brisi});
            this.rcm_ArtikalTXT.DropDownClosed += new System.EventHandler(this.rcm_ArtikalTXT_DropDownClosed);
            // 
            // drrb_akcije
            // 
            this.drrb_akcije.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.drrb_akcije.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.drrb_akcije.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rmi_Resetuj,
            this.rmi_zakljuci});
            this.drrb_akcije.Location = new System.Drawing.Point(978, 532);
            this.drrb_akcije.Name = "drrb_akcije";
            this.drrb_akcije.RootElement.ControlBounds = new System.Drawing.Rectangle(978, 533, 140, 24);
            this.drrb_akcije.Size = new System.Drawing.Size(108, 24);
            this.drrb_akcije.TabIndex = 19;
            this.drrb_akcije.TabStop = false;
            this.drrb_akcije.Text = "Akcije";
            // 
            // rmi_Resetuj
            // 
            this.rmi_Resetuj.Name = "rmi_Resetuj";
            this.rmi_Resetuj.Text = "&Resetuj";
            this.rmi_Resetuj.Click += new System.EventHandler(this.rmi_Resetuj_Click);
            // 
            // rmi_zakljuci
            // 
            this.rmi_zakljuci.Name = "rmi_zakljuci";
            this.rmi_zakljuci.Text = "Zaključi prijem";
            this.rmi_zakljuci.Click += new System.EventHandler(this.rmi_zakljuci_Click);
            // 
            // btn_neslaganja
            // 
            this.btn_neslaganja.AllowShowFocusCues = false;
            this.btn_neslaganja.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_neslaganja.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_neslaganja.Location = new System.Drawing.Point(862, 532);
            this.btn_neslaganja.Name = "btn_neslaganja";
            this.btn_neslaganja.RootElement.ControlBounds = new System.Drawing.Rectangle(862, 533, 110, 24);
            this.btn_neslaganja.Size = new System.Drawing.Size(110, 24);
            this.btn_neslaganja.TabIndex = 20;
            this.btn_neslaganja.TabStop = false;
            this.btn_neslaganja.Text = "Neslaganja";
            this.btn_neslaganja.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_neslaganja_MouseUp);
            // 
            // btn_ocitane
            // 
            this.btn_ocitane.AllowShowFocusCues = false;
            this.btn_ocitane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ocitane.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_ocitane.Location = new System.Drawing.Point(746, 532);
            this.btn_ocitane.Name = "btn_ocitane";
            this.btn_ocitane.RootElement.ControlBounds = new System.Drawing.Rectangle(746, 533, 110, 24);
            this.btn_ocitane.Size = new System.Drawing.Size(110, 24);
            this.btn_ocitane.TabIndex = 21;
            this.btn_ocitane.TabStop = false;
            this.btn_ocitane.Text = "Očitane Etikete";
            this.btn_ocitane.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_ocitane_MouseUp);
            // 
            // cb_deljenjeDeklaracije
            // 
            this.cb_deljenjeDeklaracije.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_deljenjeDeklaracije.AutoSize = true;
            this.cb_deljenjeDeklaracije.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cb_deljenjeDeklaracije.Location = new System.Drawing.Point(808, 506);
            this.cb_deljenjeDeklaracije.Name = "cb_deljenjeDeklaracije";
            this.cb_deljenjeDeklaracije.Size = new System.Drawing.Size(121, 17);
            this.cb_deljenjeDeklaracije.TabIndex = 22;
            this.cb_deljenjeDeklaracije.Text = "Deljenje deklaracija:";
            this.cb_deljenjeDeklaracije.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cb_deljenjeDeklaracije.UseVisualStyleBackColor = true;
            // 
            // object_972e174f_d512_4b22_abaf_1624f444df45
            // 
            this.object_972e174f_d512_4b22_abaf_1624f444df45.Name = "object_972e174f_d512_4b22_abaf_1624f444df45";
            this.object_972e174f_d512_4b22_abaf_1624f444df45.StretchHorizontally = true;
            this.object_972e174f_d512_4b22_abaf_1624f444df45.StretchVertically = true;
            // 
            // rdb_palete
            // 
            this.rdb_palete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rdb_palete.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rdb_palete.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rmi_zapocniPaletu,
            this.rmi_zavrsiPaletu,
            this.rmi_prikaziPaletu});
            this.rdb_palete.Location = new System.Drawing.Point(632, 532);
            this.rdb_palete.Name = "rdb_palete";
            this.rdb_palete.RootElement.ControlBounds = new System.Drawing.Rectangle(632, 532, 140, 24);
            this.rdb_palete.Size = new System.Drawing.Size(108, 24);
            this.rdb_palete.TabIndex = 24;
            this.rdb_palete.TabStop = false;
            this.rdb_palete.Text = "Palete";
            this.rdb_palete.DropDownOpening += new System.EventHandler(this.rdb_palete_DropDownOpening);
            // 
            // rmi_zapocniPaletu
            // 
            this.rmi_zapocniPaletu.Name = "rmi_zapocniPaletu";
            this.rmi_zapocniPaletu.Text = "Započni paletu";
            this.rmi_zapocniPaletu.Click += new System.EventHandler(this.rmi_zapocniPaletu_Click);
            // 
            // rmi_zavrsiPaletu
            // 
            this.rmi_zavrsiPaletu.Name = "rmi_zavrsiPaletu";
            this.rmi_zavrsiPaletu.Text = "Završi paletu";
            this.rmi_zavrsiPaletu.Click += new System.EventHandler(this.rmi_zavrsiPaletu_Click);
            // 
            // rmi_prikaziPaletu
            // 
            this.rmi_prikaziPaletu.Name = "rmi_prikaziPaletu";
            this.rmi_prikaziPaletu.Text = "Prikaži paletu";
            this.rmi_prikaziPaletu.Click += new System.EventHandler(this.rmi_prikaziPaletu_Click);
            // 
            // tp_artikal_panel
            // 
            this.tp_artikal_panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tp_artikal_panel.ColumnCount = 2;
            this.tp_artikal_panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tp_artikal_panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tp_artikal_panel.Controls.Add(this.artikalInfo1, 0, 0);
            this.tp_artikal_panel.Location = new System.Drawing.Point(272, 0);
            this.tp_artikal_panel.Name = "tp_artikal_panel";
            this.tp_artikal_panel.RowCount = 1;
            this.tp_artikal_panel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tp_artikal_panel.Size = new System.Drawing.Size(814, 66);
            this.tp_artikal_panel.TabIndex = 25;
            // 
            // artikalInfo1
            // 
            this.artikalInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.artikalInfo1.Artikal = "";
            this.artikalInfo1.autoFade = false;
            this.artikalInfo1.Barkod = "";
            this.artikalInfo1.BrojPalete = null;
            this.artikalInfo1.Faktor = null;
            this.artikalInfo1.Kolicina = null;
            this.artikalInfo1.Location = new System.Drawing.Point(0, 0);
            this.artikalInfo1.Margin = new System.Windows.Forms.Padding(0);
            this.artikalInfo1.MinimumSize = new System.Drawing.Size(610, 64);
            this.artikalInfo1.Name = "artikalInfo1";
            this.artikalInfo1.Opis = null;
            this.artikalInfo1.Size = new System.Drawing.Size(814, 64);
            this.artikalInfo1.TabIndex = 15;
            this.artikalInfo1.TabStop = false;
            // 
            // atb_brIsporuke
            // 
            this.atb_brIsporuke.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.atb_brIsporuke.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.atb_brIsporuke.handled = false;
            this.atb_brIsporuke.Location = new System.Drawing.Point(137, 511);
            this.atb_brIsporuke.Name = "atb_brIsporuke";
            this.atb_brIsporuke.RootElement.ControlBounds = new System.Drawing.Rectangle(137, 511, 100, 20);
            this.atb_brIsporuke.RootElement.StretchVertically = true;
            this.atb_brIsporuke.Size = new System.Drawing.Size(160, 18);
            this.atb_brIsporuke.TabIndex = 16;
            this.atb_brIsporuke.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PrijemCTL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tp_artikal_panel);
            this.Controls.Add(this.rdb_palete);
            this.Controls.Add(this.cb_deljenjeDeklaracije);
            this.Controls.Add(this.btn_ocitane);
            this.Controls.Add(this.btn_neslaganja);
            this.Controls.Add(this.drrb_akcije);
            this.Controls.Add(this.txt_dobavljac);
            this.Controls.Add(this.txt_artikal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.atb_brIsporuke);
            this.Controls.Add(this.cb_autoDeklaracije);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rgv_listaP);
            this.MinimumSize = new System.Drawing.Size(1100, 350);
            this.Name = "PrijemCTL";
            this.Size = new System.Drawing.Size(1100, 564);
            ((System.ComponentModel.ISupportInitialize)(this.rgv_listaP.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgv_listaP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_dobavljac)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_artikal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drrb_akcije)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_neslaganja)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_ocitane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdb_palete)).EndInit();
            this.tp_artikal_panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.atb_brIsporuke)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Acts on the item clicked before the menu closed, chosen by its Name; closing without a
        /// click gives an empty name and does nothing.
        /// </summary>
        private void rcm_ArtikalTXT_DropDownClosed(object sender, EventArgs e)
        {
            RadItem itm = ((RadContextMenu)(sender)).DropDown.ClickedItem;
            String nm = (itm != null) ? itm.Name : "";
            switch (nm)
            {
                case "rmi_brisi":
                    this.brisiTxtArt();
                    break;
                case "rmi_Kopiraj":
                    this.kopirajTxtArt();
                    break;
                case "rmi_Nalepi":
                    this.nalepiTxtArt();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pasted text goes into the scan buffer as well, so a following Enter processes it like a
        /// scan.
        /// </summary>
        private void nalepiTxtArt() {
            if (Clipboard.ContainsText())
            {
                this.txt_artikal.Text = Clipboard.GetText();
                bp.setBuffer(this.txt_artikal.Text);
            }
        }

        /// <summary>
        /// Copies the processor's buffer, not the text box contents.
        /// </summary>
        private void kopirajTxtArt()
        {
            Clipboard.SetText(bp.getBuffer());
        }

        /// <summary>
        /// Clears both the buffer and the field so they stay in step.
        /// </summary>
        private void brisiTxtArt()
        {
            bp.clearBuffer();
            this.txt_artikal.Text = null;
        }

        #region Delegati
        /// <summary>
        /// Signatures match the methods that re-post themselves with BeginInvoke when called off
        /// the UI thread.
        /// </summary>
        private delegate void azurirajPoljeArtiklaDELG(decimal? faktorp, decimal? kolicina, string barkodstr, string artikal, string opis);
        private delegate void lockOthersDelegate(Control control);
        private delegate void ponistiPoljeArtiklaDELG();
        private delegate void prikaziPorukuDelg(string poruka);
        private delegate void refreshGridDataDelg();
        private delegate void refreshGridRowDelg(int praID);
        private delegate void sortByChangeTDelg();
        private delegate void unlockAllDelegate();
        #endregion
    }
}
