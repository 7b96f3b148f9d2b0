/*
 * Dialog that collects plot settings (device, paper size, plot style, margin and a fit-to-paper
 * flag) and returns them as one delimited string. On load it fills the device and style combos
 * from text files next to the executable, asks the Draw instance for device names when either list
 * is empty, then restores the last choices from Configinput.ini. Paper lists come from the CAD
 * PlotSettingsValidator for the chosen device: comPaperSize shows locale names while papersizes
 * holds the matching canonical names in the same order, and picking a paper copies the canonical
 * name into comPaperSizeOri. OK builds ReturnValue1, writes the choices back to the ini and closes
 * with DialogResult.OK.
 */
#pragma warning disable 168

using System;
using System.Windows.Forms;
using GrxCAD.ApplicationServices;
using GrxCAD.EditorInput;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using System.Collections.Generic;
using System.Collections.Specialized;


namespace fendania
{


    public partial class FormSelExport_print : Form
    {
        Draw draw = new Draw();

        public string paramtag { get; set; } 
        public string paramtype { get; set; } 
        /// <summary>
        /// Set only by btnOk_Click; the caller reads it after the dialog closes with OK.
        /// </summary>
        public string ReturnValue1 { get; set; }
        public string ReturnValue2 { get; set; }

        /// <summary>
        /// Becomes true the first time the mouse enters comPrint and is never reset here, so the
        /// Text assignments made during Load cannot trigger a paper reload before the user has
        /// pointed at the device list.
        /// </summary>
        private bool isComPrint = false;


        /// <summary>
        /// Set to 0 at the start of GetPlotMedia_new; every combo update in that method is gated on
        /// it being 0.
        /// </summary>
        int tcidx = 0;

        /// <summary>
        /// Canonical media names kept parallel to comPaperSize items, so an item index maps
        /// straight to its canonical name.
        /// </summary>
        public List<string> papersizes = new List<string>();


        public FormSelExport_print( )
        {
            InitializeComponent();
        }


        private void FormSelExport_print_Load(object sender, EventArgs e)
        {
            this.papersizes.Clear();
            // The help text is written before the lists are loaded, so it shows even if loading
            // fails later.
            this.rb1_display();
            UtilWF.Get_ReadText_combo(dbconn.ExePath + "printc.txt", this.comPrint);
            UtilWF.Get_ReadText_combo(dbconn.ExePath + "stylec.txt", this.comStyle);
            // When either file yields no entries, the Draw instance is asked for device names and
            // both combos are read again from the same files, each then defaulting to its first
            // item.
            if (comPrint.Items.Count < 1 || comStyle.Items.Count < 1)
            {
                draw.GetPlotDeviceNames();
                UtilWF.Get_ReadText_combo(dbconn.ExePath + "printc.txt", this.comPrint);
                UtilWF.Get_ReadText_combo(dbconn.ExePath + "stylec.txt", this.comStyle);
                if (comPrint.Items.Count > 0)
                {
                    comPrint.Text = comPrint.Items[0].ToString();
                }
                if (comStyle.Items.Count > 0)
                {
                    comStyle.Text = comStyle.Items[0].ToString();
                }
            }

            // The saved ini values are applied after the defaults above, so they replace the
            // first-item choices; 132 is passed as the read size for each value.
            this.comPrint.Text = Util.read_ini("PRINT", "print", "", 132, dbconn.ExePath + "Configinput.ini");
            this.comPaperSize.Text = Util.read_ini("PRINT", "PaperSize", "", 132, dbconn.ExePath + "Configinput.ini");
            this.comStyle.Text = Util.read_ini("PRINT", "Style", "", 132, dbconn.ExePath + "Configinput.ini");
            this.comPaperSizeOri.Text = Util.read_ini("PRINT", "PaperSizeOriP", "", 132, dbconn.ExePath + "Configinput.ini");
            this.cMargin.Text = Util.read_ini("PRINT", "margin", "", 132, dbconn.ExePath + "Configinput.ini");

            // Focusing OK lets Enter accept the restored settings straight away.
            this.ActiveControl = this.btnOk;
            this.btnOk.Focus();
        }

        /// <summary>
        /// ReturnValue1 is twelve ';'-separated fields: a fixed "0_0_1" size tag, device,
        /// paper^canonical paper, style, three fixed zeros, v, the zoom flag, tn, pa, and margin.
        /// Example: device DevA, paper A3 with canonical ISO_A3, style S1, zoom checked, margin 2
        /// gives "0_0_1;DevA;A3^ISO_A3;S1;0;0;0;1;1;0;0;2".
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //  도면 플롯 크기
            var a = "0";
            var b = "0";

            var p = "1";
            var s = a + "_" + b + "_" + p; //paper size fixed
            
            var v = "1";
            var x = "0";
            // x is "1" only when fit-to-paper is checked, otherwise "0".
            if (this.cZoom.Checked == true)
            {
                x = "1";
            }

            var tn = "0";
            var pa = "0";

            this.ReturnValue1 = s + ";" + comPrint.Text + ";" + comPaperSize.Text + "^" + comPaperSizeOri.Text + ";" + comStyle.Text + ";0;0;0;" + v + ";" + x +";" + tn + ";" + pa +";"+cMargin.Text;
            // Each choice is saved so the next Load restores it; empty text is saved too, except
            // the margin.
            Util.add_ini("PRINT", "print", comPrint.Text, dbconn.ExePath + "Configinput.ini");
            Util.add_ini("PRINT", "PaperSize", comPaperSize.Text, dbconn.ExePath + "Configinput.ini");
            Util.add_ini("PRINT", "Style", comStyle.Text, dbconn.ExePath + "Configinput.ini");
            Util.add_ini("PRINT", "PaperSizeOriP", comPaperSizeOri.Text, dbconn.ExePath + "Configinput.ini");
            // An empty margin is not written, leaving the earlier saved margin in the ini.
            if (cMargin.Text.Length > 0)
            {
                Util.add_ini("PRINT", "margin", cMargin.Text, dbconn.ExePath + "Configinput.ini");
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void rb1_display() //도면선택
        {
            this.richTextBox1.Clear();
            this.richTextBox1.AppendText("  1. 프린터/용지크기/플롯스타일을 선택하세요.\n");
            this.richTextBox1.AppendText("    (프린터 및 용지를 변경하고자 할 경우에는 새로고침을 클릭하세요.)\n");
            this.richTextBox1.AppendText("  2. 확인버튼 클릭\n");
            this.richTextBox1.AppendText("  3. 도면폼 선택 엔터\n");
            this.richTextBox1.AppendText("  4. 프린터 출력범위 선택(Window영역으로 선택됨)");
            

        }


        /// <summary>
        /// Refreshes the validator's lists for the current layout, fills comStyle with style sheets
        /// and comPrint with plot devices, then loads paper sizes for the first device listed.
        /// </summary>
        private void GetPlotDeviceNames()
        {
            // Get the current document and database

            Document acDoc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;


            // Lock the document and start a transaction

            using (acDoc.LockDocument())
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {

                // The layout is opened for write inside a locked document so RefreshLists can work
                // on it.
                LayoutManager acLayoutMgr = LayoutManager.Current;
                // Get the current layout



                ObjectId acLayoutId = acLayoutMgr.GetLayoutId(acLayoutMgr.CurrentLayout);



                // Get the layout object



                Layout acLayout = (Layout)acTrans.GetObject(acLayoutId,

                    OpenMode.ForWrite);

                PlotSettingsValidator acPlSetVdr = PlotSettingsValidator.Current;

                // Must run before the Get...List calls so they reflect the devices and style
                // sheets available now.
                acPlSetVdr.RefreshLists(acLayout);

                // Output the styles to the combo box



                StringCollection acStrColl;

                acStrColl = acPlSetVdr.GetPlotStyleSheetList();
                this.comStyle.Items.Clear();

                foreach (string element in acStrColl)
                {
                    this.comStyle.Items.Add(element);
                }

                this.comPrint.Items.Clear();
                acStrColl = acPlSetVdr.GetPlotDeviceList();
                
                for (int i = 0; i < acStrColl.Count; i++)
                {
                    // paramtag must be set before this runs. With "PDF", only devices whose name
                    // contains "ALNONO" are listed.
                    if (this.paramtag.Equals("PDF"))
                    {
                        if (acStrColl[i].Contains("ALNONO"))
                        {
                            this.comPrint.Items.Add(acStrColl[i]);
                        }
                    }
                    else {
                        this.comPrint.Items.Add(acStrColl[i]);
                    }
                }
            }
            // Paper sizes are loaded only when at least one device survived the filter; otherwise
            // comPaperSize keeps its old items.
            if (this.comPrint.Items.Count > 0)
            {
                this.comPrint.SelectedIndex = 0;
                String devname = this.comPrint.Items[0].ToString();
                GetPlotMedia_new(devname);
            }

        }

        /// <summary>
        /// Builds a fresh model-space PlotSettings for devname instead of copying the current
        /// layout, and lists its media. Expects at least one name to pass the filter, since
        /// selecting index 0 of an empty list throws and nothing here catches it.
        /// </summary>
        public void GetPlotMedia_new22(string devname) //용지크기
        {
            this.comPaperSize.Items.Clear();
            PlotSettingsValidator acPlSetVdr = PlotSettingsValidator.Current;
            
            using (PlotSettings acPlSet = new PlotSettings(true))
            {
                // Set the device for the PlotSettings object

                acPlSetVdr.SetPlotConfigurationName(acPlSet, devname, null);

               

                // Refresh the lists applicable to the PlotSettings object

                acPlSetVdr.RefreshLists(acPlSet);

               

                // Display each available canonical media name for the device

                StringCollection strList = acPlSetVdr.GetCanonicalMediaNameList(acPlSet);


                for (int i = 0; i < strList.Count; i++)
                {
                    

                    // Display the current canonical media name

                    string mediaName = acPlSetVdr.GetLocaleMediaName(acPlSet, strList[i]);

                    // For a "ALNONO" device, only media whose name also contains "ALNONO" are
                    // listed.
                    if (devname.Contains("ALNONO"))
                    {
                        if (mediaName.Contains("ALNONO"))
                        {
                            this.comPaperSize.Items.Add(mediaName);
                            this.papersizes.Add(strList[i]);
                        }
                    }
                    else {
                        this.comPaperSize.Items.Add(mediaName);
                        this.papersizes.Add(strList[i]);
                    }
                }

                // Opening the dropdown right after selecting the first item prompts the user to
                // confirm a paper size.
                this.comPaperSize.SelectedIndex = 0;
                this.comPaperSize.Select();
                this.comPaperSize.DroppedDown = true;
            }
        }
        /// <summary>
        /// Lists the media of device pc3Name as seen from the current layout, rebuilding
        /// comPaperSize and papersizes together so their indexes stay matched.
        /// </summary>
        public void GetPlotMedia_new(string pc3Name) //용지크기
        {
            // With tcidx reset to 0, every tcidx check below passes, so the combo is always
            // rebuilt.
            tcidx = 0;
            if (tcidx == 0)
            {
                this.comPaperSize.Items.Clear();
            }
                
            this.papersizes.Clear();
            LayoutManager acLayoutMgr = null;

            // Get the current document and database

            Document acDoc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;
    
            
            try {
                acLayoutMgr = LayoutManager.Current;

            PlotSettingsValidator acPlSetVdr = PlotSettingsValidator.Current;

            // Start a transaction

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {

                string tabname = acLayoutMgr.CurrentLayout;

                ObjectId acLayoutId = acLayoutMgr.GetLayoutId(tabname);
                // Open the Layout object with read access

                Layout acLayout = (Layout)acTrans.GetObject(acLayoutId, OpenMode.ForRead);

                // Create a PlotSettings object based on the layout   

                    PlotSettings acPlSet =
                        new PlotSettings(acLayout.ModelType);
                    // Copying the layout gives the temporary settings the layout's current values;
                    // they are disposed below and never added to the drawing.
                    acPlSet.CopyFrom(acLayout);



                // Set the plot configuration name


                acPlSetVdr.SetPlotConfigurationName(acPlSet, pc3Name, null);

                // We need to link the PlotConfig with the PlotSettings


                acPlSetVdr.RefreshLists(acPlSet);
                StringCollection canonicalmedianames = acPlSetVdr.GetCanonicalMediaNameList(acPlSet);

                foreach (String canonicamedianame in canonicalmedianames) { 
                    // The media is set on the temporary settings before asking for its locale
                    // name; this does not change the layout.
                    acPlSetVdr.SetCanonicalMediaName(acPlSet, canonicamedianame);
                    string localedianame = acPlSetVdr.GetLocaleMediaName(acPlSet, canonicamedianame);
                    // Both branches add the locale name to the combo and the canonical name to
                    // papersizes, so every media name is listed and the two lists stay in step.
                    if (localedianame.Contains("ALNONO"))
                        {
                            if (localedianame.Contains("ALNONO"))
                            {
                                if (tcidx==0)
                                {
                                    this.comPaperSize.Items.Add(localedianame);
                                }
                                    
                                this.papersizes.Add(canonicamedianame);
                            }
                        }
                    else {
                            if (tcidx == 0)
                            {
                                this.comPaperSize.Items.Add(localedianame);
                            }
                                
                            this.papersizes.Add(canonicamedianame);
                        }
                }
                acPlSet.Dispose();


                // Commit only closes the read-only transaction; nothing in the drawing was
                // changed.
                acTrans.Commit();
                    if (tcidx == 0)
                    {
                        // With an empty list this throws, and the catch below absorbs it, skipping
                        // the default, select and dropdown steps.
                        this.comPaperSize.SelectedIndex = 0;
                    }

                    // 기본 사이즈로 선택되게
                    if (tcidx == 0)
                    {
                        // If an item carries this name it becomes the selection, which fires
                        // SelectedIndexChanged and updates comPaperSizeOri.
                        this.comPaperSize.Text = "ALNONO A3";
                    }

                    if (tcidx == 0)
                    {
                        this.comPaperSize.Select();
                    }
                        
                    if (tcidx == 0)
                    {
                        this.comPaperSize.DroppedDown = true;
                    }
                    
            }


            }
            catch (System.Exception ex) { 
                
            }
        }

        private void comPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloading papers on each device change needs the guard, since Load sets
            // comPrint.Text several times.
            if (isComPrint)
            {
                string devname = comPrint.Text;
                GetPlotMedia_new(devname);
            }
            
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
           
        }

        private void cStd_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnClosePDF_Click(object sender, EventArgs e)
        {

        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Only comPrint is reloaded afterwards; the style list keeps its current items.
            draw.GetPlotDeviceNames_new();
            UtilWF.Get_ReadText_combo(dbconn.ExePath + "printc.txt", this.comPrint);
           
        }

        private void comStyle_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void comPrint_MouseEnter(object sender, EventArgs e)
        {
            isComPrint = true;
        }

        private void btnRefreshPaper_Click(object sender, EventArgs e)
        {
            // Uses the typed or selected device text, so a name not in the list is passed on as
            // is.
            string devname = comPrint.Text;
            GetPlotMedia_new(devname);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Help.fileread_server_tag("PRINT");
        }

        private void FormSelExport_print_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is enabled in the designer, so Escape reaches the form even when a combo
            // has focus; the form closes without setting DialogResult here.
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.Close();
            }
        }

        private void comPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox c = (ComboBox)sender;
            // papersizes is filled in the same order as the combo items, so an index maps to its
            // canonical name. With no entry, comPaperSizeOri keeps its earlier value.
            if (this.papersizes.Count > 0)
            {
                if (c.SelectedIndex >= 0)
                {
                    comPaperSizeOri.Text = papersizes[c.SelectedIndex];
                }
            }
        }

        private void comPaperSize_Click(object sender, EventArgs e)
        {
            // A list with one item or none is treated as not yet loaded, so clicking the paper
            // combo fetches media for the current device first.
            if (comPaperSize.Items.Count <= 1)
            {
                GetPlotMedia_new(comPrint.Text);
            }
            
        }
    }
}
