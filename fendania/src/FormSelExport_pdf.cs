/*
 * Shows a modal dialog that collects PDF plot settings for one of three file-naming modes and
 * returns them as one semicolon-joined string in ReturnValue1. The radio buttons rb1, rb2 and rb3
 * set tcidx and swap in the one tab page that is shown. GetPlotDeviceNames and GetPlotMedia then
 * use tcidx to decide which tab's printer, paper and style boxes to fill from the CAD plot
 * settings validator. Load restores the boxes from the "PDF" section of Configinput.ini beside the
 * executable, and OK writes the active mode's values back before closing with DialogResult.OK.
 * papersizes holds canonical media names parallel to the locale names shown, and the shared
 * SelectedIndexChanged handler copies the matching name into comPaperSizeOri, which goes into the
 * result after a "^".
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.EditorInput;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace fendania
{
    public class FormSelExport_pdf : System.Windows.Forms.Form
    {
        public string paramtag { get; set; }
        public string paramtype { get; set; }
        /// <summary>
        /// Read by the caller after OK. It holds twelve fields joined with ";", and the third field
        /// is itself two values joined with "^" (see btnOk_Click).
        /// </summary>
        public string ReturnValue1 { get; set; }
        public string ReturnValue2 { get; set; }

        string cadver;
        /// <summary>
        /// 0, 1 or 2 for the modes of rb1, rb2 and rb3. Every loader method picks the plain, _2 or
        /// _3 box set by this value, not by which control raised the event.
        /// </summary>
        int tcidx = 0;
        Draw draw = new Draw();
        /// <summary>
        /// Canonical media names, added in the same order as the locale names put into the current
        /// paper box, so an item index in that box is also an index here. It is cleared at each
        /// media reload.
        /// </summary>
        public List<string> papersizes = new List<string>();

        #region Windows Form 디자이너에서 생성한 코드
        public FormSelExport_pdf()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The order matters. Default layer texts and device lists are set first, then the ini
        /// reads overwrite Text last, so saved choices win over the first-item defaults.
        /// </summary>
        private void FormSelExport_pdf_Load(object sender, EventArgs e)
        {
            cadver = draw.GetAcadVersion();//버전가져오기//
            papersizes.Clear();

            eFile.Text = UtilP.GetFileName_Current("name");

            // The ini reads further down replace both texts, unless the key is missing.
            draw.getLayers("ALNONO", eLayer1);
            draw.getLayers("ALNONO", eLayer2);
            eLayer1.Text = "ALNONO 도면명";
            eLayer2.Text = "ALNONO 도면번호";

            // Flat buttons with a zero-width, one-pixel fixed item size hide the tab strip, so
            // pages change only through the radio buttons.
            tc.Appearance = TabAppearance.FlatButtons;
            tc.ItemSize = new Size(0, 1);
            tc.SizeMode = TabSizeMode.Fixed;
            
            // The designer sets rb1.Checked before its handler is attached, so no event fires for
            // it. This call sets tcidx, the shown page and the help text for the starting mode.
            rb1_display();

            // On a first load the designer leaves these boxes empty, so they are filled from
            // printc.txt and stylec.txt next to the executable, and the first entry of each is
            // chosen.
            if (comPrint.Items.Count < 1 || comStyle.Items.Count < 1)
            {
                draw.GetPlotDeviceNames();
                UtilWF.Get_ReadText_combo(dbconn.ExePath + "printc.txt", comPrint, "ALNONO");
                UtilWF.Get_ReadText_combo(dbconn.ExePath + "stylec.txt", comStyle);
                if (comPrint.Items.Count > 0) comPrint.Text = comPrint.Items[0].ToString();
                if (comStyle.Items.Count > 0) comStyle.Text = comStyle.Items[0].ToString();
            }

            // Each of these reads falls back to "", so a missing key empties the box and discards
            // the first-item choice made just above.
            comPrint.Text = Util.read_ini("PDF", "print", "",132, dbconn.ExePath + "Configinput.ini");
            comPaperSize.Text = Util.read_ini("PDF", "PaperSize", "", 132, dbconn.ExePath + "Configinput.ini");
            comStyle.Text = Util.read_ini("PDF", "Style", "", 132, dbconn.ExePath + "Configinput.ini");
            eFolder.Text = Util.read_ini("PDF", "folder", "", 132, dbconn.ExePath + "Configinput.ini");

            comPrint_2.Text = Util.read_ini("PDF", "print2", "", 132, dbconn.ExePath + "Configinput.ini");
            comPaperSize_2.Text = Util.read_ini("PDF", "PaperSize2", "", 132, dbconn.ExePath + "Configinput.ini");
            comStyle_2.Text = Util.read_ini("PDF", "Style2", "", 132, dbconn.ExePath + "Configinput.ini");
            eFolder_2.Text = Util.read_ini("PDF", "folder2", "", 132, dbconn.ExePath + "Configinput.ini");

            comPrint_3.Text = Util.read_ini("PDF", "print3", "", 132, dbconn.ExePath + "Configinput.ini");
            comPaperSize_3.Text = Util.read_ini("PDF", "PaperSize3", "", 132, dbconn.ExePath + "Configinput.ini");
            comStyle_3.Text = Util.read_ini("PDF", "Style3", "", 132, dbconn.ExePath + "Configinput.ini");
            eFolder_3.Text = Util.read_ini("PDF", "folder3", "", 132, dbconn.ExePath + "Configinput.ini");

            comPaperSizeOri.Text = Util.read_ini("PDF", "PaperSizeOri", "", 132, dbconn.ExePath + "Configinput.ini");

            eLayer1.Text = Util.read_ini("PDF", "layer1", eLayer1.Text, 132, dbconn.ExePath + "Configinput.ini");
            eLayer2.Text = Util.read_ini("PDF", "layer2", eLayer2.Text, 132, dbconn.ExePath + "Configinput.ini");
            cMargin.Text = Util.read_ini("PDF", "margin", "", 132, dbconn.ExePath + "Configinput.ini");

            // Gives the OK button focus so that Enter activates it once the form is shown.
            this.ActiveControl = btnOk; btnOk.Focus();

        }
        /// <summary>
        /// Validates the active mode's folder, saves that mode's settings to the ini, builds
        /// ReturnValue1 and closes with OK. A failed check shows a message and returns with the
        /// dialog still open and nothing saved.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The first three flags are fixed and always form mpc "0_1_0". ys is replaced in each
            // branch by the mode code 1, 0 or 2.
            string vs = "0";
            string zr = "1";
            string wv = "0";
            string ys = "1";

            // Field 9 of the result: "1" when fit-to-paper is checked, otherwise "0".
            string v = "0"; if (cZoom.Checked) v = "1";

            string layer1 = eLayer1.Text;
            string layer2 = eLayer2.Text;

            string mpc = vs + "_" + zr + "_" + wv;
            string margin = cMargin.Text;
            if (rb1.Checked)
            {
                if (!System.IO.Directory.Exists(eFolder.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다."); return;
                }
                // This only checks that the text parses as a long. The text itself, not n, goes
                // into the result, so "007" is passed on as "007".
                long n;
                if (!long.TryParse(eno.Text, out n))
                {
                    Util.InfoMsg("", "순번을 숫자로 선택 바랍니다."); return;
                }

                Util.CreateDirM(eFolder.Text);
                Util.add_ini("PDF", "print", comPrint.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "PaperSize", comPaperSize.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "Style", comStyle.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "folder", eFolder.Text, dbconn.ExePath + "Configinput.ini");

                // Mode 1 sends empty layer fields and leaves the layer1/layer2 ini keys untouched.
                // Example: printer P, paper Q, original R, style S, folder C:\1, file F, number 1,
                // zoom off and margin 0 give "0_1_0;P;Q^R;S;C:\1;F;1;1;0;;;0".
                layer1 = "";layer2 = "";ys = "1";
                //   mpc_vs_zr_wv ; pr ; papersize ; stylesheet ; path ; file ; no ; check 
                ReturnValue1 = mpc + ";" + comPrint.Text + ";" + comPaperSize.Text + "^" + comPaperSizeOri.Text + ";" + comStyle.Text + ";" + eFolder.Text + ";" + eFile.Text + ";" + eno.Text + ";" + ys + ";" + v +";"+ layer1 +";"+ layer2 + ";"+ margin;
            }
            else if (rb2.Checked)
            {
                // Mode 2 has no numeric check. The file field is the literal "0", and the number
                // is eno_2 as free text, which defaults to "A".
                if (!System.IO.Directory.Exists(eFolder_2.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다."); return;
                }
                Util.CreateDirM(eFolder_2.Text);
                Util.add_ini("PDF", "print2", comPrint_2.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "PaperSize2", comPaperSize_2.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "Style2", comStyle_2.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "folder2", eFolder_2.Text, dbconn.ExePath + "Configinput.ini");


                // The layer names are stored only in modes 2 and 3, and Load brings them back on
                // the next open.
                Util.add_ini("PDF", "layer1", layer1, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "layer2", layer2, dbconn.ExePath + "Configinput.ini");
                ys = "0";
                //   mpc_vs_zr_wv ; pr ; papersize ; stylesheet ; path ; file ; no ; check 
                ReturnValue1 = mpc + ";" + comPrint_2.Text + ";" + comPaperSize_2.Text + "^" + comPaperSizeOri.Text + ";" + comStyle_2.Text + ";" + eFolder_2.Text + ";0;" + eno_2.Text + ";" + ys + ";" + v+";"+ layer1 + ";"+ layer2 + ";" + margin;
            }
            
            else if (rb3.Checked)
            {
                // tabPage3 has no number or layer box. This result takes eno_2 and both layer
                // boxes from tabPage2, which is not shown in this mode, so it carries whatever
                // they last held.
                if (!System.IO.Directory.Exists(eFolder_3.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다."); return;
                }
                Util.CreateDirM(eFolder_3.Text);
                Util.add_ini("PDF", "print3", comPrint_3.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "PaperSize3", comPaperSize_3.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "Style3", comStyle_3.Text, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "folder3", eFolder_3.Text, dbconn.ExePath + "Configinput.ini");


                Util.add_ini("PDF", "layer1", layer1, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("PDF", "layer2", layer2, dbconn.ExePath + "Configinput.ini");
                ys = "2";
                //   mpc_vs_zr_wv ; pr ; papersize ; stylesheet ; path ; file ; no ; check 
                ReturnValue1 = mpc + ";" + comPrint_3.Text + ";" + comPaperSize_3.Text + "^" + comPaperSizeOri.Text + ";" + comStyle_3.Text + ";" + eFolder_3.Text + ";0;" + eno_2.Text + ";" + ys + ";" + v +";"+ layer1 + ";"+ layer2 + ";"+ margin;
            }

            // This runs for every mode. If no radio button is checked it still runs, and
            // ReturnValue1 keeps its earlier value.
            Util.add_ini("PDF", "PaperSizeOri", comPaperSizeOri.Text, dbconn.ExePath + "Configinput.ini");

            // An empty margin is not written, so the previously saved margin stays in the ini.
            if(cMargin.Text.Length > 0)
                Util.add_ini("PDF", "margin", cMargin.Text, dbconn.ExePath + "Configinput.ini");

            DialogResult = DialogResult.OK;
            Close();
        }
        #region 프린터 및 플랏스타일(이구성요소는 여기만 가능하다.)
        /// <summary>
        /// Refills the printer and plot style boxes of the tab chosen by tcidx from the current
        /// plot validator. When paramtag is "PDF", only devices whose name contains "ALNONO" are
        /// listed. paramtag must be set before this runs, because a null value throws at Equals.
        /// </summary>
        private void GetPlotDeviceNames()
        {
            //인쇄 장치 이름을 리스트함수 //

            Document doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database database = doc.Database;
            Editor editor = doc.Editor;

            // The current layout is opened ForWrite inside this lock. RefreshLists needs that
            // layout so the validator's device and style lists reflect the current configuration.
            using (doc.LockDocument())
            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                LayoutManager layoutMgr = LayoutManager.Current;
                ObjectId layId = layoutMgr.GetLayoutId(layoutMgr.CurrentLayout);
                Layout lay = (Layout)trans.GetObject(layId, OpenMode.ForWrite);
                PlotSettingsValidator plotSetVdr = PlotSettingsValidator.Current;
                plotSetVdr.RefreshLists(lay);

                //stylesheet 가져오기///
                StringCollection styles = plotSetVdr.GetPlotStyleSheetList();
                // Only the box set chosen by tcidx is cleared and filled; the other two tabs keep
                // their items.
                if (tcidx == 0) comPrint.Items.Clear();
                if (tcidx == 1) comPrint_2.Items.Clear();
                if (tcidx == 2) comPrint_3.Items.Clear();

                if (tcidx == 0) comStyle.Items.Clear();
                if (tcidx == 1) comStyle_2.Items.Clear();
                if (tcidx == 2) comStyle_3.Items.Clear();

                foreach (string item in styles)
                {
                    if (tcidx == 0) comStyle.Items.Add(item);
                    if (tcidx == 1) comStyle_2.Items.Add(item);
                    if (tcidx == 2) comStyle_3.Items.Add(item);
                }

                if (tcidx == 0) comPrint.Items.Clear();
                if (tcidx == 1) comPrint_2.Items.Clear();
                if (tcidx == 2) comPrint_3.Items.Clear();
                StringCollection devs = plotSetVdr.GetPlotDeviceList();
                for (int i = 0; i < devs.Count; i++)
                {
                    // For any paramtag other than "PDF", every device is added without filtering.
                    if(paramtag.Equals("PDF"))
                    {
                        if(devs[i].Contains("ALNONO"))
                        {
                            if (tcidx == 0) comPrint.Items.Add(devs[i]);
                            if (tcidx == 1) comPrint_2.Items.Add(devs[i]);
                            if (tcidx == 2) comPrint_3.Items.Add(devs[i]);
                        }
                    }
                    else
                    {
                        if (tcidx == 0) comPrint.Items.Add(devs[i]);
                        if (tcidx == 1) comPrint_2.Items.Add(devs[i]);
                        if (tcidx == 2) comPrint_3.Items.Add(devs[i]);
                    }

                    
                }
            }

            //프린터//

            if (tcidx == 0 && comPrint.Items.Count > 0) { comPrint.SelectedIndex = 0; string device = comPrint.Items[0].ToString(); }
            if (tcidx == 1 && comPrint_2.Items.Count > 0) { comPrint_2.SelectedIndex = 0; string device = comPrint_2.Items[0].ToString(); }
            if (tcidx == 2 && comPrint_3.Items.Count > 0) { comPrint_3.SelectedIndex = 0; string device = comPrint_3.Items[0].ToString(); }

        }
        /// <summary>
        /// Fills the current tab's paper box with the media of device pc3Name, working on a copy of
        /// the current layout's settings so the layout itself is not changed. Any exception is
        /// swallowed by the empty catch, including one from an unknown device or from SelectedIndex
        /// = 0 on an empty list. That can leave the box cleared or only partly filled.
        /// </summary>
        public void GetPlotMedia(string pc3Name)
        {//PC3에 설정된 용지 리스트를 가져온다.//
            if (tcidx == 0) comPaperSize.Items.Clear();
            if (tcidx == 1) comPaperSize_2.Items.Clear();
            if (tcidx == 2) comPaperSize_3.Items.Clear();

            papersizes.Clear();

            LayoutManager layoutMgr = null;

            Document doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database database = doc.Database;
            Editor editor = doc.Editor;

            try
            {
                layoutMgr = LayoutManager.Current;
                PlotSettingsValidator plotSetVdr = PlotSettingsValidator.Current;

                using (Transaction trans = database.TransactionManager.StartTransaction())
                {
                    string layoutname = layoutMgr.CurrentLayout;
                    ObjectId layId = layoutMgr.GetLayoutId(layoutname);
                    Layout lay = (Layout)trans.GetObject(layId, OpenMode.ForRead);

                    // CopyFrom gives v_ps the layout's settings; the device and each media are
                    // then set on this copy only.
                    PlotSettings v_ps = new PlotSettings(lay.ModelType);
                    v_ps.CopyFrom(lay);
                    plotSetVdr.SetPlotConfigurationName(v_ps, pc3Name, null);
                    plotSetVdr.RefreshLists(v_ps);


                    StringCollection mediaNameColl = plotSetVdr.GetCanonicalMediaNameList(v_ps);
                    foreach (string mediaName in mediaNameColl)
                    {
                        plotSetVdr.SetCanonicalMediaName(v_ps, mediaName);

                        string mediaName1 = plotSetVdr.GetLocaleMediaName(v_ps, mediaName);

                        if (mediaName1.Contains("ALNONO"))
                        {
                            if (mediaName1.Contains("ALNONO"))
                            {
                                if (tcidx == 0) comPaperSize.Items.Add(mediaName1);
                                if (tcidx == 1) comPaperSize_2.Items.Add(mediaName1);
                                if (tcidx == 2) comPaperSize_3.Items.Add(mediaName1);
                                // The canonical name is stored at the same position as its locale
                                // name in the box.
                                papersizes.Add(mediaName);
                            }
                        }
                        else
                        {
                            if (tcidx == 0) comPaperSize.Items.Add(mediaName1);
                            if (tcidx == 1) comPaperSize_2.Items.Add(mediaName1);
                            if (tcidx == 2) comPaperSize_3.Items.Add(mediaName1);
                            papersizes.Add(mediaName);
                        }
                    }
                    v_ps.Dispose();
                    trans.Commit();
                    // SelectedIndex = 0 raises comPrint_SelectedIndexChanged for any of the three
                    // paper boxes, which copies papersizes[0] into comPaperSizeOri.
                    if (tcidx == 0) comPaperSize.SelectedIndex = 0;
                    if (tcidx == 1) comPaperSize_2.SelectedIndex = 0;
                    if (tcidx == 2) comPaperSize_3.SelectedIndex = 0;

                    // The text is then overwritten. If "ALNONO A3" matches an item, that item
                    // becomes selected and the handler updates comPaperSizeOri again.
                    if (tcidx == 0) comPaperSize.Text = "ALNONO A3";
                    if (tcidx == 1) comPaperSize_2.Text = "ALNONO A3";
                    if (tcidx == 2) comPaperSize_3.Text = "ALNONO A3";

                    // Focuses the box and opens its drop-down so the user can pick from the new
                    // list.
                    if (tcidx == 0) comPaperSize.Select();
                    if (tcidx == 0) comPaperSize.DroppedDown = true;

                    if (tcidx == 1) comPaperSize_2.Select();
                    if (tcidx == 1) comPaperSize_2.DroppedDown = true;

                    if (tcidx == 2) comPaperSize_3.Select();
                    if (tcidx == 2) comPaperSize_3.DroppedDown = true;

                }
            }
            catch (System.Exception)
            {

            }
        }
        /// <summary>
        /// Works like GetPlotMedia, but on fresh model-space settings not tied to any layout. The
        /// "ALNONO" filter applies only when the device name contains it. Nothing here catches
        /// exceptions, so an empty list makes SelectedIndex = 0 throw to the caller.
        /// </summary>
        public void GetPlotMedia2(string devname)//용지캡션 가져오기//
        {
            if (tcidx == 0) comPaperSize.Items.Clear();
            if (tcidx == 1) comPaperSize_2.Items.Clear();
            if (tcidx == 2) comPaperSize_3.Items.Clear();

            papersizes.Clear();

            PlotSettingsValidator Ps_Vali = PlotSettingsValidator.Current;//
            PlotSettings acPlSet = new PlotSettings(true);//

            using (acPlSet)//
            {
                Ps_Vali.SetPlotConfigurationName(acPlSet, devname, null);//
                Ps_Vali.RefreshLists(acPlSet);//

                StringCollection paperlist = Ps_Vali.GetCanonicalMediaNameList(acPlSet);
                // This is the same parallel fill as in GetPlotMedia: papersizes receives
                // paperlist[i] exactly when the box receives its locale name.
                for (int i = 0; i < paperlist.Count; i++)
                {
                    string mediaName1 = Ps_Vali.GetLocaleMediaName(acPlSet, paperlist[i]);

                    if (devname.Contains("ALNONO"))
                    {
                        if (mediaName1.Contains("ALNONO"))
                        {
                            if (tcidx == 0) comPaperSize.Items.Add(mediaName1);
                            if (tcidx == 1) comPaperSize_2.Items.Add(mediaName1);
                            if (tcidx == 2) comPaperSize_3.Items.Add(mediaName1);
                            papersizes.Add(paperlist[i]);
                        }
                    }
                    else
                    {
                        if (tcidx == 0) comPaperSize.Items.Add(mediaName1);
                        if (tcidx == 1) comPaperSize_2.Items.Add(mediaName1);
                        if (tcidx == 2) comPaperSize_3.Items.Add(mediaName1);
                        papersizes.Add(paperlist[i]);
                    }
                    
                }

                if (tcidx == 0) comPaperSize.SelectedIndex = 0;
                if (tcidx == 1) comPaperSize_2.SelectedIndex = 0;
                if (tcidx == 2) comPaperSize_3.SelectedIndex = 0;

                if (tcidx == 0) comPaperSize.Text = "ALNONO A3";
                if (tcidx == 1) comPaperSize_2.Text = "ALNONO A3";
                if (tcidx == 2) comPaperSize_3.Text = "ALNONO A3";

                if (tcidx == 0) comPaperSize.Select();
                if (tcidx == 0) comPaperSize.DroppedDown = true;

                if (tcidx == 1) comPaperSize_2.Select();
                if (tcidx == 1) comPaperSize_2.DroppedDown = true;

                if (tcidx == 2) comPaperSize_3.Select();
                if (tcidx == 2) comPaperSize_3.DroppedDown = true;
            }


        }
        #endregion
        /// <summary>
        /// This handler is wired to comPrint and to all three paper-size boxes. It uses a paper
        /// box's selected index to look up papersizes, so papersizes must hold canonical names
        /// in exactly the order the sender's items were added. For comPrint, or with no entry,
        /// comPaperSizeOri keeps its old text.
        /// </summary>
        private void comPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only to combo boxes in
            // InitializeComponent.
            var m = (ComboBox)sender;
            if (papersizes.Count > 0 && m != comPrint)
            {
                // SelectedIndex is -1 when no item is selected, for example when typed text
                // matches none, and this guard keeps it from indexing papersizes with -1.
                if (m.SelectedIndex >=0)
                    comPaperSizeOri.Text = papersizes[m.SelectedIndex];
            }
        }
        /// <summary>
        /// Folder picker for mode 1, starting at the current folder text. Cancelling leaves eFolder
        /// unchanged.
        /// </summary>
        private void btnFile_Click(object sender, EventArgs e)
        {
            var dlg1 = new CommonOpenFileDialog();
            dlg1.InitialDirectory = eFolder.Text;
            dlg1.IsFolderPicker = true;
            if (dlg1.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder.Text = dlg1.FileName;
            }
        }
        private void cStd_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void btnClosePDF_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// None of the radio handlers tests Checked, so each one runs both when its button becomes
        /// checked and when it becomes unchecked.
        /// </summary>
        private void rb1_CheckedChanged(object sender, EventArgs e)
        {
            rb1_display();
        }
        /// <summary>
        /// Shows tabPage1 alone by removing all three pages and adding that one back. It also sets
        /// tcidx to 0, checks cno and rewrites the help text.
        /// </summary>
        private void rb1_display()
        {
            tcidx = 0; cno.Checked = true;
            tc.SelectedIndex = 0; tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);
            tc.TabPages.Add(tabPage1);
            richTextBox1.Clear();
            richTextBox1.AppendText("  1. 프린터/용지크기/플롯스타일/출력폴더를 선택하세요.\n");
            richTextBox1.AppendText("    (프린터 및 용지를 변경하고자 할 경우에는 새로고침을 클릭하세요.)\n ");
            richTextBox1.AppendText("  2. 시작파일명 및 시작도면번호를 기입\n");
            richTextBox1.AppendText("  3. 확인버튼 클릭\n");
            richTextBox1.AppendText("  4. 도면폼 선택 엔터\n");
            richTextBox1.AppendText("  5. DWG 분리 범위 선택(Window영역으로 선택됨)\n");
            richTextBox1.AppendText("     (예시 : 시작파일명+시작도면번호.PDF)");
        }
        /// <summary>
        /// Same pattern for mode 2: tabPage2 alone, tcidx 1, cno cleared.
        /// </summary>
        private void rb2_CheckedChanged(object sender, EventArgs e)
        {
            tcidx = 1; cno.Checked = false;
            tc.SelectedIndex = 0; tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);
            tc.TabPages.Add(tabPage2);
            richTextBox2.Clear();
            richTextBox2.AppendText("  1. 프린터/용지크기/플롯스타일/출력폴더를 선택하세요.\n");
            richTextBox2.AppendText("     (프린터 및 용지를 변경하고자 할 경우에는 새로고침을 클릭하세요.)\n");
            richTextBox2.AppendText("  2. 도면명시작파일명 및 시작도면번호를 기입\n");
            richTextBox2.AppendText("  3. 도면명 및 도면번호 레이어선택을 하세요.\n");
            richTextBox2.AppendText("  4. 시작도면번호를 기입하세요. (예 : A-, S-, E-, M-, MF-, EF-, C- 등)\n");
            richTextBox2.AppendText("      (예시 : 시작도면번호+도면번호+도면명.PDF 로서 A-001 배치도.PDF) \n");
            richTextBox2.AppendText("  5. 확인버튼 클릭\n");
            richTextBox2.AppendText("  6. 도면폼 선택\n");
            richTextBox2.AppendText("  7. PDF 생성범위 선택(Window영역으로 선택됨)\n");

        }
        private void tc_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Shared by btnRefresh, btnRefresh2 and btnRefresh3, all created hidden. It reloads
        /// whichever tab tcidx points to.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            GetPlotDeviceNames();
        }
        /// <summary>
        /// Shared by the three hidden paper refresh buttons. It always passes comPrint's text, the
        /// mode-1 printer, while GetPlotMedia fills the box of the tab that tcidx selects.
        /// </summary>
        private void btnRefreshPaper_Click(object sender, EventArgs e)
        {
            string device = comPrint.Text;
            GetPlotMedia(device);
        }
        private void btnFile2_Click(object sender, EventArgs e)
        {
            var dlg1 = new CommonOpenFileDialog();
            dlg1.InitialDirectory = eFolder_2.Text;
            dlg1.IsFolderPicker = true;
            if (dlg1.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder_2.Text = dlg1.FileName;
            }
        }
        /// <summary>
        /// KeyPreview is on, so Escape reaches the form from any control. Closing a modal dialog
        /// without setting DialogResult leaves it as Cancel.
        /// </summary>
        private void FormSelExport_pdf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.Close(); return;
            }
        }
        /// <summary>
        /// Mode 3 shows tabPage3 with tcidx 2. Its page holds only printer, paper, style and folder
        /// boxes.
        /// </summary>
        private void rb3_CheckedChanged(object sender, EventArgs e)
        {
            tcidx = 2; cno.Checked = false;
            tc.SelectedIndex = 0; tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);
            tc.TabPages.Add(tabPage3);
            richTextBox3.Clear();
            richTextBox3.AppendText("  1. 출력 폴더선택.\n");
            richTextBox3.AppendText("  2. 도면폼 선택 후 엔터\n");
            richTextBox3.AppendText("  3. 도면번호 Window영역으로 선택\n");
            richTextBox3.AppendText("  4. 도면명 Window영역으로 선택.\n");
            richTextBox3.AppendText("  5. 출력 영역 선택\n");
        }
        /// <summary>
        /// Same picker as btnFile_Click, writing to eFolder_3.
        /// </summary>
        private void btnFile3_Click(object sender, EventArgs e)
        {
            var dlg1 = new CommonOpenFileDialog();
            dlg1.InitialDirectory = eFolder_3.Text;
            dlg1.IsFolderPicker = true;
            if (dlg1.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder_3.Text = dlg1.FileName;
            }
        }
        /// <summary>
        /// Reloads devices only when the list holds one item or none. GetPlotDeviceNames fills by
        /// tcidx, which matches the clicked box because only the current mode's page is shown.
        /// </summary>
        private void comPrint_Click(object sender, EventArgs e)
        {
            if (comPrint.Items.Count <= 1)
            {
                GetPlotDeviceNames();
            }
        }
        /// <summary>
        /// Reloads paper sizes only when the list is nearly empty, using the printer text from the
        /// same tab.
        /// </summary>
        private void comPaperSize_Click(object sender, EventArgs e)
        {
            if (comPaperSize.Items.Count <= 1)
            {
                GetPlotMedia(comPrint.Text);
            }
        }
        private void comPaperSize_2_Click(object sender, EventArgs e)
        {
            if (comPaperSize_2.Items.Count <= 1)
            {
                GetPlotMedia(comPrint_2.Text);
            }
        }
        private void comPrint_3_Click(object sender, EventArgs e)
        {
            if (comPrint_3.Items.Count <= 1)
            {
                GetPlotDeviceNames();
            }
        }
        private void comPaperSize_3_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void comPaperSize_3_Click(object sender, EventArgs e)
        {
            if (comPaperSize_3.Items.Count <= 1)
            {
                GetPlotMedia(comPrint_3.Text);
            }
        }
        private void comPrint_2_Click(object sender, EventArgs e)
        {
            if (comPrint_2.Items.Count <= 1)
            {
                GetPlotDeviceNames();
            }
        }
        /// <summary>
        /// Passes the tag "PDF" to Help.fileread_server_tag, which decides what is shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Help.fileread_server_tag("PDF");
        }

        private IContainer components = null;
        private Button btnCancel;
        private Button btnOk;
        private CheckBox cno;
        private Button button1;
        private GroupBox groupBox1;
        private RadioButton rb2;
        private RadioButton rb1;
        private TabControl tc;
        private TabPage tabPage1;
        private Panel panel1;
        private TextBox eFile;
        private Label label6;
        private TextBox eno;
        private Label lfile2;
        private Button btnFile;
        private TextBox eFolder;
        private Label label4;
        private ComboBox comStyle;
        private Label label3;
        private ComboBox comPaperSize;
        private Label label2;
        private ComboBox comPrint;
        private Label label1;
        private TabPage tabPage2;
        private Panel panel2;
        private ComboBox eLayer2;
        private Label llayer1;
        private ComboBox eLayer1;
        private Label llayer2;
        private Button btnFile2;
        private TextBox eFolder_2;
        private Label label7;
        private ComboBox comStyle_2;
        private Label label8;
        private ComboBox comPaperSize_2;
        private Label label9;
        private ComboBox comPrint_2;
        private Label label10;
        private TextBox eno_2;
        private Label label5;
        private Button btnRefreshPaper;
        private Button btnRefresh;
        private Button btnRefresh2;
        private Button btnRefreshPaper2;
        private Panel panel_TOP;
        private CheckBox cZoom;
        private RichTextBox richTextBox1;
        private RichTextBox richTextBox2;
        private RadioButton rb3;
        private TabPage tabPage3;
        private Panel panel3;
        private RichTextBox richTextBox3;
        private Button btnRefresh3;
        private Button btnRefreshPaper3;
        private Button btnFile3;
        private TextBox eFolder_3;
        private Label label13;
        private ComboBox comStyle_3;
        private Label label14;
        private ComboBox comPaperSize_3;
        private Label label15;
        private ComboBox comPrint_3;
        private Label label16;
        private TextBox comPaperSizeOri;
        private GroupBox groupBox2;
        private ComboBox cMargin;

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events. comPrint and all three paper boxes share
        /// comPrint_SelectedIndexChanged, the refresh buttons and cno start hidden, eno defaults to
        /// "1", eno_2 to "A", each folder to "C:\1", and cMargin offers 0 to 5.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSelExport_pdf));
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.cno = new CheckBox();
            this.button1 = new Button();
            this.groupBox1 = new GroupBox();
            this.rb3 = new RadioButton();
            this.rb2 = new RadioButton();
            this.rb1 = new RadioButton();
            this.tc = new TabControl();
            this.tabPage1 = new TabPage();
            this.panel1 = new Panel();
            this.richTextBox1 = new RichTextBox();
            this.btnRefresh = new Button();
            this.btnRefreshPaper = new Button();
            this.eFile = new TextBox();
            this.label6 = new Label();
            this.eno = new TextBox();
            this.lfile2 = new Label();
            this.btnFile = new Button();
            this.eFolder = new TextBox();
            this.label4 = new Label();
            this.comStyle = new ComboBox();
            this.label3 = new Label();
            this.comPaperSize = new ComboBox();
            this.label2 = new Label();
            this.comPrint = new ComboBox();
            this.label1 = new Label();
            this.tabPage2 = new TabPage();
            this.panel2 = new Panel();
            this.richTextBox2 = new RichTextBox();
            this.btnRefresh2 = new Button();
            this.btnRefreshPaper2 = new Button();
            this.eno_2 = new TextBox();
            this.label5 = new Label();
            this.eLayer2 = new ComboBox();
            this.llayer1 = new Label();
            this.eLayer1 = new ComboBox();
            this.llayer2 = new Label();
            this.btnFile2 = new Button();
            this.eFolder_2 = new TextBox();
            this.label7 = new Label();
            this.comStyle_2 = new ComboBox();
            this.label8 = new Label();
            this.comPaperSize_2 = new ComboBox();
            this.label9 = new Label();
            this.comPrint_2 = new ComboBox();
            this.label10 = new Label();
            this.tabPage3 = new TabPage();
            this.panel3 = new Panel();
            this.richTextBox3 = new RichTextBox();
            this.btnRefresh3 = new Button();
            this.btnRefreshPaper3 = new Button();
            this.btnFile3 = new Button();
            this.eFolder_3 = new TextBox();
            this.label13 = new Label();
            this.comStyle_3 = new ComboBox();
            this.label14 = new Label();
            this.comPaperSize_3 = new ComboBox();
            this.label15 = new Label();
            this.comPrint_3 = new ComboBox();
            this.label16 = new Label();
            this.panel_TOP = new Panel();
            this.groupBox2 = new GroupBox();
            this.cMargin = new ComboBox();
            this.cZoom = new CheckBox();
            this.comPaperSizeOri = new TextBox();
            this.groupBox1.SuspendLayout();
            this.tc.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel_TOP.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(422, 475);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 47;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(295, 475);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 46;
            this.btnOk.Text = "확인";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // cno
            // 
            this.cno.AutoSize = true;
            this.cno.Checked = true;
            this.cno.CheckState = CheckState.Checked;
            this.cno.Location = new Point(17, 473);
            this.cno.Name = "cno";
            this.cno.Size = new Size(72, 16);
            this.cno.TabIndex = 63;
            this.cno.Text = "순번으로";
            this.cno.UseVisualStyleBackColor = true;
            this.cno.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new Point(168, 475);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 65;
            this.button1.Text = "도움말";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb3);
            this.groupBox1.Controls.Add(this.rb2);
            this.groupBox1.Controls.Add(this.rb1);
            this.groupBox1.Dock = DockStyle.Left;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(388, 69);
            this.groupBox1.TabIndex = 82;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "파일명 만드는 방법";
            // 
            // rb3
            // 
            this.rb3.AutoSize = true;
            this.rb3.Dock = DockStyle.Right;
            this.rb3.Location = new Point(314, 17);
            this.rb3.Name = "rb3";
            this.rb3.Size = new Size(71, 49);
            this.rb3.TabIndex = 3;
            this.rb3.Text = "자동인식";
            this.rb3.UseVisualStyleBackColor = true;
            this.rb3.CheckedChanged += new EventHandler(this.rb3_CheckedChanged);
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Dock = DockStyle.Left;
            this.rb2.Location = new Point(97, 17);
            this.rb2.Name = "rb2";
            this.rb2.Padding = new Padding(0, 0, 5, 0);
            this.rb2.Size = new Size(190, 49);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "도면명레이어+도면번호레이어";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.CheckedChanged += new EventHandler(this.rb2_CheckedChanged);
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Dock = DockStyle.Left;
            this.rb1.Location = new Point(3, 17);
            this.rb1.Name = "rb1";
            this.rb1.Padding = new Padding(0, 0, 5, 0);
            this.rb1.Size = new Size(94, 49);
            this.rb1.TabIndex = 0;
            this.rb1.TabStop = true;
            this.rb1.Text = "도면명+순번";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new EventHandler(this.rb1_CheckedChanged);
            // 
            // tc
            // 
            this.tc.Controls.Add(this.tabPage1);
            this.tc.Controls.Add(this.tabPage2);
            this.tc.Controls.Add(this.tabPage3);
            this.tc.Dock = DockStyle.Top;
            this.tc.Location = new Point(0, 69);
            this.tc.Name = "tc";
            this.tc.SelectedIndex = 0;
            this.tc.Size = new Size(575, 398);
            this.tc.TabIndex = 83;
            this.tc.SelectedIndexChanged += new EventHandler(this.tc_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(567, 372);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnRefreshPaper);
            this.panel1.Controls.Add(this.eFile);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.eno);
            this.panel1.Controls.Add(this.lfile2);
            this.panel1.Controls.Add(this.btnFile);
            this.panel1.Controls.Add(this.eFolder);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.comStyle);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.comPaperSize);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comPrint);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(561, 366);
            this.panel1.TabIndex = 0;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = DockStyle.Bottom;
            this.richTextBox1.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox1.Location = new Point(0, 233);
            this.richTextBox1.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new Size(561, 133);
            this.richTextBox1.TabIndex = 111;
            this.richTextBox1.Text = "23ㄱ34534]";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(417, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(76, 23);
            this.btnRefresh.TabIndex = 110;
            this.btnRefresh.Text = "새로고침";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnRefreshPaper
            // 
            this.btnRefreshPaper.Location = new Point(417, 37);
            this.btnRefreshPaper.Name = "btnRefreshPaper";
            this.btnRefreshPaper.Size = new Size(76, 23);
            this.btnRefreshPaper.TabIndex = 109;
            this.btnRefreshPaper.Text = "새로고침";
            this.btnRefreshPaper.UseVisualStyleBackColor = true;
            this.btnRefreshPaper.Visible = false;
            this.btnRefreshPaper.Click += new EventHandler(this.btnRefreshPaper_Click);
            // 
            // eFile
            // 
            this.eFile.Location = new Point(156, 141);
            this.eFile.Name = "eFile";
            this.eFile.Size = new Size(255, 21);
            this.eFile.TabIndex = 107;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(19, 147);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 106;
            this.label6.Text = "시작파일명";
            // 
            // eno
            // 
            this.eno.Location = new Point(156, 176);
            this.eno.Name = "eno";
            this.eno.Size = new Size(255, 21);
            this.eno.TabIndex = 90;
            this.eno.Text = "1";
            // 
            // lfile2
            // 
            this.lfile2.AutoSize = true;
            this.lfile2.Location = new Point(19, 182);
            this.lfile2.Name = "lfile2";
            this.lfile2.Size = new Size(77, 12);
            this.lfile2.TabIndex = 89;
            this.lfile2.Text = "시작도면번호";
            // 
            // btnFile
            // 
            this.btnFile.Location = new Point(417, 105);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new Size(76, 23);
            this.btnFile.TabIndex = 86;
            this.btnFile.Text = "폴더선택";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Click += new EventHandler(this.btnFile_Click);
            // 
            // eFolder
            // 
            this.eFolder.Location = new Point(156, 106);
            this.eFolder.Name = "eFolder";
            this.eFolder.Size = new Size(258, 21);
            this.eFolder.TabIndex = 85;
            this.eFolder.Text = "C:\\1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(19, 112);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 12);
            this.label4.TabIndex = 84;
            this.label4.Text = "출력폴더";
            // 
            // comStyle
            // 
            this.comStyle.FormattingEnabled = true;
            this.comStyle.Location = new Point(156, 72);
            this.comStyle.Name = "comStyle";
            this.comStyle.Size = new Size(258, 20);
            this.comStyle.TabIndex = 82;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(19, 77);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 12);
            this.label3.TabIndex = 83;
            this.label3.Text = "플롯 스타일";
            // 
            // comPaperSize
            // 
            this.comPaperSize.FormattingEnabled = true;
            this.comPaperSize.Location = new Point(156, 38);
            this.comPaperSize.Name = "comPaperSize";
            this.comPaperSize.Size = new Size(258, 20);
            this.comPaperSize.TabIndex = 80;
            this.comPaperSize.SelectedIndexChanged += new EventHandler(this.comPrint_SelectedIndexChanged);
            this.comPaperSize.Click += new EventHandler(this.comPaperSize_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(19, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 81;
            this.label2.Text = "용지크기";
            // 
            // comPrint
            // 
            this.comPrint.FormattingEnabled = true;
            this.comPrint.Location = new Point(156, 4);
            this.comPrint.Name = "comPrint";
            this.comPrint.Size = new Size(258, 20);
            this.comPrint.TabIndex = 78;
            this.comPrint.SelectedIndexChanged += new EventHandler(this.comPrint_SelectedIndexChanged);
            this.comPrint.Click += new EventHandler(this.comPrint_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(19, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 12);
            this.label1.TabIndex = 79;
            this.label1.Text = "프린터/플로터";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(567, 372);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.richTextBox2);
            this.panel2.Controls.Add(this.btnRefresh2);
            this.panel2.Controls.Add(this.btnRefreshPaper2);
            this.panel2.Controls.Add(this.eno_2);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.eLayer2);
            this.panel2.Controls.Add(this.llayer1);
            this.panel2.Controls.Add(this.eLayer1);
            this.panel2.Controls.Add(this.llayer2);
            this.panel2.Controls.Add(this.btnFile2);
            this.panel2.Controls.Add(this.eFolder_2);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.comStyle_2);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.comPaperSize_2);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.comPrint_2);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(561, 366);
            this.panel2.TabIndex = 0;
            // 
            // richTextBox2
            // 
            this.richTextBox2.Dock = DockStyle.Bottom;
            this.richTextBox2.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox2.Location = new Point(0, 205);
            this.richTextBox2.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.Size = new Size(561, 161);
            this.richTextBox2.TabIndex = 113;
            this.richTextBox2.Text = "23ㄱ34534]";
            // 
            // btnRefresh2
            // 
            this.btnRefresh2.Location = new Point(431, 1);
            this.btnRefresh2.Name = "btnRefresh2";
            this.btnRefresh2.Size = new Size(76, 23);
            this.btnRefresh2.TabIndex = 112;
            this.btnRefresh2.Text = "새로고침";
            this.btnRefresh2.UseVisualStyleBackColor = true;
            this.btnRefresh2.Visible = false;
            this.btnRefresh2.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnRefreshPaper2
            // 
            this.btnRefreshPaper2.Location = new Point(431, 30);
            this.btnRefreshPaper2.Name = "btnRefreshPaper2";
            this.btnRefreshPaper2.Size = new Size(76, 23);
            this.btnRefreshPaper2.TabIndex = 111;
            this.btnRefreshPaper2.Text = "새로고침";
            this.btnRefreshPaper2.UseVisualStyleBackColor = true;
            this.btnRefreshPaper2.Visible = false;
            this.btnRefreshPaper2.Click += new EventHandler(this.btnRefreshPaper_Click);
            // 
            // eno_2
            // 
            this.eno_2.Location = new Point(161, 166);
            this.eno_2.Name = "eno_2";
            this.eno_2.Size = new Size(258, 21);
            this.eno_2.TabIndex = 109;
            this.eno_2.Text = "A";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(18, 169);
            this.label5.Name = "label5";
            this.label5.Size = new Size(77, 12);
            this.label5.TabIndex = 108;
            this.label5.Text = "시작도면번호";
            // 
            // eLayer2
            // 
            this.eLayer2.FormattingEnabled = true;
            this.eLayer2.Location = new Point(161, 139);
            this.eLayer2.Name = "eLayer2";
            this.eLayer2.Size = new Size(258, 20);
            this.eLayer2.TabIndex = 106;
            // 
            // llayer1
            // 
            this.llayer1.AutoSize = true;
            this.llayer1.Location = new Point(18, 115);
            this.llayer1.Name = "llayer1";
            this.llayer1.Size = new Size(105, 12);
            this.llayer1.TabIndex = 107;
            this.llayer1.Text = "도면명 레이어선택";
            // 
            // eLayer1
            // 
            this.eLayer1.FormattingEnabled = true;
            this.eLayer1.Location = new Point(161, 112);
            this.eLayer1.Name = "eLayer1";
            this.eLayer1.Size = new Size(258, 20);
            this.eLayer1.TabIndex = 104;
            // 
            // llayer2
            // 
            this.llayer2.AutoSize = true;
            this.llayer2.Location = new Point(18, 142);
            this.llayer2.Name = "llayer2";
            this.llayer2.Size = new Size(117, 12);
            this.llayer2.TabIndex = 105;
            this.llayer2.Text = "도면번호 레이어선택";
            // 
            // btnFile2
            // 
            this.btnFile2.Location = new Point(431, 83);
            this.btnFile2.Name = "btnFile2";
            this.btnFile2.Size = new Size(76, 23);
            this.btnFile2.TabIndex = 99;
            this.btnFile2.Text = "폴더선택";
            this.btnFile2.UseVisualStyleBackColor = true;
            this.btnFile2.Click += new EventHandler(this.btnFile2_Click);
            // 
            // eFolder_2
            // 
            this.eFolder_2.Location = new Point(161, 84);
            this.eFolder_2.Name = "eFolder_2";
            this.eFolder_2.Size = new Size(258, 21);
            this.eFolder_2.TabIndex = 98;
            this.eFolder_2.Text = "C:\\1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(18, 88);
            this.label7.Name = "label7";
            this.label7.Size = new Size(53, 12);
            this.label7.TabIndex = 97;
            this.label7.Text = "출력폴더";
            // 
            // comStyle_2
            // 
            this.comStyle_2.FormattingEnabled = true;
            this.comStyle_2.Location = new Point(161, 57);
            this.comStyle_2.Name = "comStyle_2";
            this.comStyle_2.Size = new Size(258, 20);
            this.comStyle_2.TabIndex = 95;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(18, 61);
            this.label8.Name = "label8";
            this.label8.Size = new Size(69, 12);
            this.label8.TabIndex = 96;
            this.label8.Text = "플롯 스타일";
            // 
            // comPaperSize_2
            // 
            this.comPaperSize_2.FormattingEnabled = true;
            this.comPaperSize_2.Location = new Point(161, 30);
            this.comPaperSize_2.Name = "comPaperSize_2";
            this.comPaperSize_2.Size = new Size(258, 20);
            this.comPaperSize_2.TabIndex = 93;
            this.comPaperSize_2.SelectedIndexChanged += new EventHandler(this.comPrint_SelectedIndexChanged);
            this.comPaperSize_2.Click += new EventHandler(this.comPaperSize_2_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(18, 34);
            this.label9.Name = "label9";
            this.label9.Size = new Size(53, 12);
            this.label9.TabIndex = 94;
            this.label9.Text = "용지크기";
            // 
            // comPrint_2
            // 
            this.comPrint_2.FormattingEnabled = true;
            this.comPrint_2.Location = new Point(161, 3);
            this.comPrint_2.Name = "comPrint_2";
            this.comPrint_2.Size = new Size(258, 20);
            this.comPrint_2.TabIndex = 91;
            this.comPrint_2.Click += new EventHandler(this.comPrint_2_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(18, 7);
            this.label10.Name = "label10";
            this.label10.Size = new Size(83, 12);
            this.label10.TabIndex = 92;
            this.label10.Text = "프린터/플로터";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel3);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(567, 372);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.richTextBox3);
            this.panel3.Controls.Add(this.btnRefresh3);
            this.panel3.Controls.Add(this.btnRefreshPaper3);
            this.panel3.Controls.Add(this.btnFile3);
            this.panel3.Controls.Add(this.eFolder_3);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.comStyle_3);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.comPaperSize_3);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.comPrint_3);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(561, 366);
            this.panel3.TabIndex = 1;
            // 
            // richTextBox3
            // 
            this.richTextBox3.Dock = DockStyle.Bottom;
            this.richTextBox3.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox3.Location = new Point(0, 233);
            this.richTextBox3.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox3.Name = "richTextBox3";
            this.richTextBox3.Size = new Size(561, 133);
            this.richTextBox3.TabIndex = 111;
            this.richTextBox3.Text = "23ㄱ34534]";
            // 
            // btnRefresh3
            // 
            this.btnRefresh3.Location = new Point(417, 4);
            this.btnRefresh3.Name = "btnRefresh3";
            this.btnRefresh3.Size = new Size(76, 23);
            this.btnRefresh3.TabIndex = 110;
            this.btnRefresh3.Text = "새로고침";
            this.btnRefresh3.UseVisualStyleBackColor = true;
            this.btnRefresh3.Visible = false;
            this.btnRefresh3.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnRefreshPaper3
            // 
            this.btnRefreshPaper3.Location = new Point(417, 37);
            this.btnRefreshPaper3.Name = "btnRefreshPaper3";
            this.btnRefreshPaper3.Size = new Size(76, 23);
            this.btnRefreshPaper3.TabIndex = 109;
            this.btnRefreshPaper3.Text = "새로고침";
            this.btnRefreshPaper3.UseVisualStyleBackColor = true;
            this.btnRefreshPaper3.Visible = false;
            this.btnRefreshPaper3.Click += new EventHandler(this.btnRefreshPaper_Click);
            // 
            // btnFile3
            // 
            this.btnFile3.Location = new Point(417, 105);
            this.btnFile3.Name = "btnFile3";
            this.btnFile3.Size = new Size(76, 23);
            this.btnFile3.TabIndex = 86;
            this.btnFile3.Text = "폴더선택";
            this.btnFile3.UseVisualStyleBackColor = true;
            this.btnFile3.Click += new EventHandler(this.btnFile3_Click);
            // 
            // eFolder_3
            // 
            this.eFolder_3.Location = new Point(156, 106);
            this.eFolder_3.Name = "eFolder_3";
            this.eFolder_3.Size = new Size(258, 21);
            this.eFolder_3.TabIndex = 85;
            this.eFolder_3.Text = "C:\\1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(19, 112);
            this.label13.Name = "label13";
            this.label13.Size = new Size(53, 12);
            this.label13.TabIndex = 84;
            this.label13.Text = "출력폴더";
            // 
            // comStyle_3
            // 
            this.comStyle_3.FormattingEnabled = true;
            this.comStyle_3.Location = new Point(156, 72);
            this.comStyle_3.Name = "comStyle_3";
            this.comStyle_3.Size = new Size(258, 20);
            this.comStyle_3.TabIndex = 82;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(19, 77);
            this.label14.Name = "label14";
            this.label14.Size = new Size(69, 12);
            this.label14.TabIndex = 83;
            this.label14.Text = "플롯 스타일";
            // 
            // comPaperSize_3
            // 
            this.comPaperSize_3.FormattingEnabled = true;
            this.comPaperSize_3.Location = new Point(156, 38);
            this.comPaperSize_3.Name = "comPaperSize_3";
            this.comPaperSize_3.Size = new Size(258, 20);
            this.comPaperSize_3.TabIndex = 80;
            this.comPaperSize_3.SelectedIndexChanged += new EventHandler(this.comPrint_SelectedIndexChanged);
            this.comPaperSize_3.Click += new EventHandler(this.comPaperSize_3_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(19, 42);
            this.label15.Name = "label15";
            this.label15.Size = new Size(53, 12);
            this.label15.TabIndex = 81;
            this.label15.Text = "용지크기";
            // 
            // comPrint_3
            // 
            this.comPrint_3.FormattingEnabled = true;
            this.comPrint_3.Location = new Point(156, 4);
            this.comPrint_3.Name = "comPrint_3";
            this.comPrint_3.Size = new Size(258, 20);
            this.comPrint_3.TabIndex = 78;
            this.comPrint_3.Click += new EventHandler(this.comPrint_3_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(19, 7);
            this.label16.Name = "label16";
            this.label16.Size = new Size(83, 12);
            this.label16.TabIndex = 79;
            this.label16.Text = "프린터/플로터";
            // 
            // panel_TOP
            // 
            this.panel_TOP.Controls.Add(this.groupBox2);
            this.panel_TOP.Controls.Add(this.cZoom);
            this.panel_TOP.Controls.Add(this.groupBox1);
            this.panel_TOP.Dock = DockStyle.Top;
            this.panel_TOP.Location = new Point(0, 0);
            this.panel_TOP.Name = "panel_TOP";
            this.panel_TOP.Size = new Size(575, 69);
            this.panel_TOP.TabIndex = 84;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cMargin);
            this.groupBox2.Dock = DockStyle.Left;
            this.groupBox2.Location = new Point(388, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(89, 69);
            this.groupBox2.TabIndex = 85;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "여백마진율";
            // 
            // cMargin
            // 
            this.cMargin.FormattingEnabled = true;
            this.cMargin.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5" });
            this.cMargin.Location = new Point(3, 30);
            this.cMargin.Name = "cMargin";
            this.cMargin.Size = new Size(74, 20);
            this.cMargin.TabIndex = 0;
            this.cMargin.Text = "0";
            // 
            // cZoom
            // 
            this.cZoom.AutoSize = true;
            this.cZoom.Location = new Point(488, 30);
            this.cZoom.Name = "cZoom";
            this.cZoom.Size = new Size(84, 16);
            this.cZoom.TabIndex = 84;
            this.cZoom.Text = "용지에맞춤";
            this.cZoom.UseVisualStyleBackColor = true;
            // 
            // comPaperSizeOri
            // 
            this.comPaperSizeOri.Location = new Point(12, 502);
            this.comPaperSizeOri.Name = "comPaperSizeOri";
            this.comPaperSizeOri.Size = new Size(231, 21);
            this.comPaperSizeOri.TabIndex = 91;
            this.comPaperSizeOri.Text = "1";
            // 
            // FormSelExport_pdf
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(575, 523);
            this.Controls.Add(this.comPaperSizeOri);
            this.Controls.Add(this.tc);
            this.Controls.Add(this.panel_TOP);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cno);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Name = "FormSelExport_pdf";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "오토플롯 PDF";
            this.Load += new EventHandler(this.FormSelExport_pdf_Load);
            this.KeyDown += new KeyEventHandler(this.FormSelExport_pdf_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tc.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel_TOP.ResumeLayout(false);
            this.panel_TOP.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
