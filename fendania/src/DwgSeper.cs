/*
 * Opens each listed drawing in the editor, zooms to its extents and queues an AutoLISP script that
 * sets LTSCALE, saves it under a new path and closes it. do_act picks entry mcnt from the parallel
 * dwgFiles and scales lists, and OpenDrawing_do queues the commands. OpenSaveDwgFiles instead
 * reads each file without a document, adds a circle and saves it back over itself.
 */
namespace fendania
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using GrxCAD;
    using GrxCAD.DatabaseServices;
    using GrxCAD.EditorInput;
    using GrxCAD.Geometry;
    using GrxCAD.Runtime;

    class DwgSeper
    {

        const string sfxSep = " "; // suffix
        const string extSep = ".";
        const string pthSep = "\\";
        const string lspSep = "/";
        const string pthSep2 = "\\\\";
        const string dwgExt = ".dwg";

        public string filename = "";
        public List<string> dwgFiles = new List<string>();
        public List<string> scales = new List<string>();
        public int okcnt;
        public int maxcnt;

        public void do_act(int mcnt)
        {
            // A "\dwg0\" folder is mapped to "\dwg\", so "D:\p\dwg0\a.dwg" saves as
            // "D:\p\dwg\a.dwg". A path without that folder is unchanged, and the source is then
            // overwritten.
            string fileout1 = dwgFiles[mcnt].Replace("\\dwg0\\", "\\dwg\\");
            OpenDrawing_do(dwgFiles[mcnt], fileout1,scales[mcnt]);
        }

        public void doc_LispEnded(object sender, EventArgs e)
        {
        }

        public bool OpenDrawing_do(string strFileName, string strFileNameNew,string lt_scale_ )
        {
            bool retb = false;
            GrxCAD.ApplicationServices.Document doc1;
            try
            {

                Database curDwg = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
                if (File.Exists(strFileName))
                {
                    doc1 = GrxCAD.ApplicationServices.Application.DocumentManager.Open(strFileName, false);
                    // Opening makes the new drawing current, so the working database is set back
                    // to the one that was active before.
                    GrxCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = curDwg;
                    Editor ed1 = doc1.Editor;
                    Database db1 = doc1.Database;
                    // SendStringToExecute only queues text for doc1, so the zoom and the save
                    // script run later, in the order they are sent.
                    doc1.SendStringToExecute("._zoom extents ", true, false, false);
                    // CMDECHO is read here so that the script can restore it after silencing it
                    // around SAVEAS.
                    object cmdecho = GrxCAD.ApplicationServices.Application.GetSystemVariable("CMDECHO");

                    if (File.Exists(strFileNameNew) && strFileNameNew != strFileName)
                    {
                        // Removed first so SAVEAS does not stop at an overwrite prompt; the source
                        // itself stays, and its prompt is answered yes below.
                        File.Delete(strFileNameNew);
                    }
                    Util.DelaySystem(100);
                    // Backslashes are escapes inside AutoLISP strings, so the path is passed with
                    // forward slashes.
                    string savePath = strFileNameNew.Replace("\\", "/");
                    string saveVersion = DwgVersion.AC1032.ToString();
                    // DwgVersion.AC1032 is named "AC1032", so the format answered to SAVEAS is
                    // "2018".
                    if (saveVersion.Equals("AC1032"))
                    {
                        saveVersion = "2018";
                    }
                    else
                    {
                        saveVersion = "2013";
                    }
                    // For scale "2" and an unchanged path "C:/a.dwg", the script runs (setvar
                    // "LTSCALE" 2), then SAVEAS "2018" "C:/a.dwg" "_Y", restores CMDECHO and
                    // closes. lt_scale_ is inserted unquoted, so it must read as a LISP number.
                    string saveScript = "(setvar \"LTSCALE\" " + lt_scale_ + ")(setvar \"CMDECHO\" 0)(command \"_.SAVEAS\" \"" + saveVersion + "\" \"" + savePath + "\"" + (strFileNameNew == strFileName ? " \"_Y\"" : "") + ")(setvar \"CMDECHO\" " + cmdecho.ToString() + ")(princ) (command \"_.CLOSE\" )(princ) ";

                    doc1.SendStringToExecute(saveScript, true, false, false);
                    Util.DelaySystem(100);
                    // True means the commands were queued, not that the save finished.
                    retb = true;
                }
                else
                {
                    retb = false;
                    System.Windows.Forms.MessageBox.Show("File " + strFileName + " does not exist.");
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
            return retb;

        }


        public void OpenSaveDwgFiles()
        {
            try
            {
                for (int i = 0; i < dwgFiles.Count; i++)
                {
                    var dwgfname = dwgFiles[i];
                    // The database has no default objects and no document, so it is filled only
                    // from the file.
                    using (Database db = new Database(false, true))
                    {
                        db.ReadDwgFile(dwgfname, FileOpenMode.OpenForReadAndAllShare, false, null);
                        // The file is read whole and let go, so that it can be saved over below.
                        db.CloseInput(true);
                        using (var t = db.TransactionManager.StartTransaction())
                        {
                            var bt = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            var btr = t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                            // The using block disposes only the wrapper object, after the
                            // transaction has taken the circle.
                            using (var c = new Circle())
                            {
                                c.Center = new Point3d(1, 1, 0);
                                c.Radius = 2;
                                btr.AppendEntity(c);
                                t.AddNewlyCreatedDBObject(c, true);
                            }

                            dynamic bcApp = GrxCAD.ApplicationServices.Application.AcadApplication;
                            dynamic acadDoc = bcApp.ActiveDocument;
                            string ltScale = "3";

                            // This sends the command to the active document, not to db.
                            acadDoc.SendCommand("(setvar \"LTSCALE\" " + ltScale + ")");

                            t.Commit();

                        }
                        // Each file is saved back to its own path in the AC1032 format after its
                        // transaction commits.
                        db.SaveAs(dwgfname, DwgVersion.AC1032);
                    }
                }
                GrxCAD.ApplicationServices.Application.ShowAlertDialog("All files processed");
            }
            catch (System.Exception ex)
            {
                // Any exception stops the loop, so later files are left unprocessed.
                GrxCAD.ApplicationServices.Application.ShowAlertDialog(ex.ToString());
            }

        }

    }// class

}
