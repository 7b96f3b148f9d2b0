/*
 * Turns plot requests into either queued preview records or -PLOT command strings sent to the
 * active drawing's command line. When selectplot is "API", OpenPDF_do and OpenPrint_do only append
 * a semicolon-separated record to pdfPreview. Otherwise each sends an LTSCALE/CMDECHO setup, then
 * a -PLOT call whose answers differ between model space and layouts, then a trailing (princ). The
 * strings are queued for the CAD session rather than run at once, so a true result only means they
 * were sent without an exception. Helpers set a system variable, turn snap off and rebuild undo
 * control from the UNDOCTL bits, while doc_LispEnded bumps okcnt each time it is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

using GrxCAD.Runtime;

using GrxCAD.ApplicationServices;

using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;

using GrxCAD.Geometry;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

namespace fendania
{
    internal class Lisp
    {
        private const string sfxSep = " ";
        private const string extSep = ".";
        private const string pthSep = @"\";
        private const string lspSep = "/";
        private const string dwgExt = ".dwg";
       /// <summary>
       /// Any value other than "API" makes both plot methods send real -PLOT commands instead of
       /// only recording a preview line.
       /// </summary>
       public string selectplot = "API";
        /// <summary>
        /// Fixed answers spliced, in prompt order, into the -PLOT strings; the model-space and
        /// layout commands use different subsets of them.
        /// </summary>
        string Detailed_plot = "Y";


        /// <summary>
        /// Compared case-insensitively with "model" to choose between the model-space and layout
        /// answer sequences.
        /// </summary>
        public string layout_name = "model";
        public string device_name = "ALNONO DPDF.pc3";
        public string paper_size = "ALNONO A3";
        string paper_units = "M";
        string upside_down = "N";
        string plot_area = "W";
        string plot_offset = "C";
        string plot_styles = "Y";
        string Scale_lineweights = "Y";
        string Hide_paperspace = "A";
        string Save_changes = "Y";
        string Proceed_with_plot = "Y";
        public string  filename = "";

        public int okcnt ;
        public int maxcnt;
        public List<string> pdfFiles = new List<string>();


        /// <summary>
        /// Sets the named system variable to a short value; a failure is only shown in a message
        /// box, and the returned flag stays false whether or not the set succeeds.
        /// </summary>
        public bool SetVariabe_CAD(string nm, short cnt)
        {
            bool findPDADRW = false;
            try
            {
                GrxCAD.ApplicationServices.Application.SetSystemVariable(nm, cnt);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
            return findPDADRW;
        }

        /// <summary>
        /// Adds one to okcnt each time it is invoked; nothing in this class resets the count.
        /// </summary>
        void doc_LispEnded(object sender, System.EventArgs e)

        {
            okcnt++;
        }


        public List<string> pdfPreview = new List<string>();
        public bool OpenPDF_do(string strFileNameNew,
         string plot_area_point1_,
         string plot_area_point2_,
         string lt_scale_,
         string plot_scale_,
         string device_name_,
         string paper_size_,
         string plot_style_name_,
         string orientation_,
         string ang = "0")

        {

            bool findPDADRW = false;

            if (selectplot.Equals("API"))
            {
                // Points "0,0" and "420,297", scale "1=1", file "a.pdf", orientation "L" and the
                // default angle give "0,0;420,297;1=1;a.pdf;L;0;", with a trailing separator.
                pdfPreview.Add(plot_area_point1_ + ";"+plot_area_point2_+";"+ plot_scale_ + ";"+strFileNameNew+";"+ orientation_ + ";"+ang+";");
                return findPDADRW;
            }






            #region OpenPDF
            try
            {
                // Apply some settings for the plot to be executed.
                GrxCAD.ApplicationServices.Document doc;

                doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;


                GrxCAD.ApplicationServices.Application.GetSystemVariable("CMDECHO");

                string newfn = strFileNameNew;
                // Replace '\\' with '/'
                newfn = newfn.Replace(@"\", "/");


                // Do the plot


                string command_tmp = "";
              
                    if (layout_name.ToLower().Equals("model") )
                    {
                        // lt_scale_ is spliced in unquoted, so it must already be valid Lisp
                        // number text, e.g. "10" gives (setvar "LTSCALE" 10).
                        command_tmp = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)";
                        doc.SendStringToExecute(command_tmp, true, false, false);
                        // (princ) with no argument returns without printing, so this queued step
                        // adds no echoed value to the command line.
                        command_tmp = "(princ) ";
                        doc.SendStringToExecute(command_tmp, true, false, false);
                     // Model-space sequence: one hide-paperspace answer, then the output file
                     // name.
                     command_tmp = "(command \"-PLOT\" \""
                             + Detailed_plot + "\""//5
                             + " \"" + layout_name + "\""//6
                             + " \"" + device_name_ + "\""//7
                             + " \"" + paper_size_ + "\""//8
                             + " \"" + paper_units + "\""//9
                             + " \"" + orientation_ + "\""//10
                             + " \"" + upside_down + "\""//11
                             + " \"" + plot_area + "\""//12
                             + " \"" + plot_area_point1_ + "\""//13
                             + " \"" + plot_area_point2_ + "\""//14
                             + " \"" + plot_scale_ + "\""//15
                             + " \"" + plot_offset + "\""//16
                             + " \"" + plot_styles + "\""//17
                             + " \"" + plot_style_name_ + "\""//18
                             + " \"" + Scale_lineweights + "\""//19
                             + " \"" + Hide_paperspace + "\""//20
                             + " \"" + newfn + "\""//21
                             + " \"" + Save_changes + "\""//22
                             + " \"" + Proceed_with_plot + "\")";
                    }
                    else
                    {
                        // Layout sequence: these three answers take the place of the single
                        // hide-paperspace answer, so the layout command carries two more answers
                        // than the model-space one.
                        string _50_63_answer = "N";
                        string _64_answer = "Y";
                        string _65_answer = "N";
                        // These locals hide the instance fields, so a later model-space plot
                        // still answers "Y" to saving changes.
                        string Proceed_with_plot = "Y";
                        string Save_changes = "N";

                    command_tmp = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)";
                    doc.SendStringToExecute(command_tmp, true, false, false);
                    command_tmp = "(princ) ";
                        doc.SendStringToExecute(command_tmp, true, false, false);
                        // most of them follow the same order of the dialog pull-down menu 
                        // values in the quotations might need to be localized for foreign language acad versions
                        command_tmp = "(command \"-PLOT\" \""
                             + Detailed_plot + "\""//5
                            + " \"" + layout_name + "\""//6
                            + " \"" + device_name_+ "\""//7
                            + " \"" + paper_size_ + "\""//8
                            + " \"" + paper_units + "\""//9
                            + " \"" + orientation_ + "\""//10
                            + " \"" + upside_down + "\""//11
                            + " \"" + plot_area + "\""//12
                            + " \"" + plot_area_point1_ + "\""//13
                            + " \"" + plot_area_point2_ + "\""//14
                            + " \"" + plot_scale_ + "\""//15
                            + " \"" + plot_offset + "\""//16
                            + " \"" + plot_styles + "\""//17
                            + " \"" + plot_style_name_ + "\""//18
                            + " \"" + Scale_lineweights + "\""//19
                            + " \"" + _50_63_answer + "\""//20
                            + " \"" + _64_answer + "\""//21
                            + " \"" + _65_answer + "\""//22
                            + " \"" + newfn + "\""//23
                            + " \"" + Save_changes + "\""//24
                            + " \"" + Proceed_with_plot + "\")";
                      }                

                // The -PLOT call is queued with the second argument false, unlike the setup and
                // (princ) strings around it, which pass true.
                doc.SendStringToExecute(command_tmp, false, false, false);
              
                Util.DelaySystem(100);
                // Set once the strings are queued; it says nothing about whether the plot itself
                // finished.
                findPDADRW = true;

                command_tmp = "(princ) ";
                doc.SendStringToExecute(command_tmp, true, false, false);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
            #endregion

            return findPDADRW;
        }


        public List<string> OpenDWGPath = new List<string>();
        /// <summary>
        /// A trailing space ends command-line input like Enter, so this queues the SNAPMODE
        /// variable set to 0.
        /// </summary>
        public void OpenPDF_do_Last3()
        {
            string sLsp = "";


            sLsp = "snapmode 0 ";

            GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(sLsp, true, false, false);
        }
        public void OpenPDF_set_undo()
        {
            string sLsp = "";
            // Bit 1 means undo is enabled; when it is clear (e.g. UNDOCTL 0 or 2) nothing is sent.
            short undoCtl = (short)GrxCAD.ApplicationServices.Application.GetSystemVariable("UNDOCTL");

            if ((undoCtl & 1) != 1)
            {
                return;
            }
            bool bUndoOne = (undoCtl & 2) == 2;
            bool bUndoAll = (undoCtl & 4) == 4;
            // UNDOCTL 5 (1+4) yields "._UNDO _Control _None ._UNDO _All ". UNDOCTL 1 also appends
            // "._UNDO _Auto _Off ". UNDOCTL 3 yields "... _One ".
            sLsp = "._UNDO _Control _None ._UNDO ";
            if (bUndoOne)
            {
                sLsp += "_One ";
            }
            else
            {
                sLsp += "_All ";
                if (!bUndoAll)
                {
                    // Turn Off the Auto function
                    sLsp += "._UNDO _Auto _Off ";
                }
            }

            GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(sLsp, true, false, true);
        }
        /// <summary>
        /// Same flow and preview record as OpenPDF_do. The difference is that strFileNameNew
        /// reaches only the preview record: both plot sequences answer "N" where OpenPDF_do passes
        /// the file name.
        /// </summary>
        public bool OpenPrint_do(string strFileNameNew,
          string plot_area_point1_,
          string plot_area_point2_,
          string lt_scale_,
          string plot_scale_,
          string device_name_,
          string paper_size_,
          string plot_style_name_,
          string orientation_,
          string ang = "0")

        {

            bool findPDADRW = false;
            if (selectplot.Equals("API"))
            {
                pdfPreview.Add(plot_area_point1_ + ";" + plot_area_point2_ + ";" + plot_scale_ + ";" + strFileNameNew + ";" + orientation_ + ";" + ang + ";");
                return findPDADRW;
            }


            #region OpenPDF
            try
            {
                // Apply some settings for the plot to be executed.
                GrxCAD.ApplicationServices.Document doc;
                doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                GrxCAD.ApplicationServices.Application.GetSystemVariable("CMDECHO");

                strFileNameNew.Replace(@"\", "/");


                // Do the plot




                string _50_63_answer = "N";


                string command_tmp = "";
                // Queued for both branches; the layout branch queues the same setup again before
                // its own -PLOT call.
                command_tmp = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)";
                doc.SendStringToExecute(command_tmp, true, false, false);

                if (layout_name.ToLower().Equals("model"))
                {
                    // Model-space answers: the hide-paperspace answer is followed by "N" in place
                    // of a file name.
                    command_tmp = " (command \"-PLOT\" \"" + Detailed_plot + "\" \"" + layout_name + "\" \"" + device_name_ + "\" \"" + paper_size_ + "\" \"" + paper_units + "\" \"" + orientation_ + "\" \"" + upside_down + "\" \"" + plot_area
              + "\" \"" + plot_area_point1_ + "\" \"" + plot_area_point2_
              + "\" \"" + plot_scale_ + "\" \"" + plot_offset + "\" \"" + plot_styles + "\" \"" + plot_style_name_ + "\" \"" + Scale_lineweights
              + "\" \"" + Hide_paperspace + "\" \"" + _50_63_answer + "\" \"" + Save_changes + "\" \"" + Proceed_with_plot + "\") ";
                    doc.SendStringToExecute(command_tmp, false, false, false);

                }
                else
                {
                    // Layout answers: these three follow the lineweight answer, and _50_63_answer
                    // ("N") then fills the file-name slot.
                    string _50_63_answer11 = "N";
                    string _64_answer11 = "Y";
                    string _65_answer11 = "N";
                    // These locals hide the fields of the same names, so layout plots answer "N"
                    // to saving changes while model-space plots use the field's "Y".
                    string Proceed_with_plot = "Y";
                    string Save_changes = "N";
                    // most of them follow the same order of the dialog pull-down menu 
                    // values in the quotations might need to be localized for foreign language acad versions


                    command_tmp = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)";
                    doc.SendStringToExecute(command_tmp, true, false, false);

                    command_tmp = "(command \"-PLOT\" \""
                        + Detailed_plot + "\""//5
                       + " \"" + layout_name + "\""//6
                       + " \"" + device_name_ + "\""//7
                       + " \"" + paper_size_ + "\""//8
                       + " \"" + paper_units + "\""//9
                       + " \"" + orientation_ + "\""//10
                       + " \"" + upside_down + "\""//11
                       + " \"" + plot_area + "\""//12
                       + " \"" + plot_area_point1_ + "\""//13
                       + " \"" + plot_area_point2_ + "\""//14
                       + " \"" + plot_scale_ + "\""//15
                       + " \"" + plot_offset + "\""//16
                       + " \"" + plot_styles + "\""//17
                       + " \"" + plot_style_name_ + "\""//18
                       + " \"" + Scale_lineweights + "\""//19
                       + " \"" + _50_63_answer11 + "\""//20
                       + " \"" + _64_answer11 + "\""//21
                       + " \"" + _65_answer11 + "\""//22
                       + " \"" + _50_63_answer + "\""//23
                       + " \"" + Save_changes + "\""//24
                       + " \"" + Proceed_with_plot + "\")";
                    doc.SendStringToExecute(command_tmp, false, false, false);
                }

                Util.DelaySystem(100);
                // As in OpenPDF_do, true only records that the command strings were queued without
                // an exception.
                findPDADRW = true;
                //空白は入力しないといけないらしい なぜならPDFが出力されないでPDF出力1回目にエラーが出る
                command_tmp = "(princ) ";
                doc.SendStringToExecute(command_tmp, true, false, false);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
            #endregion

            return findPDADRW;
        }

    }
}
