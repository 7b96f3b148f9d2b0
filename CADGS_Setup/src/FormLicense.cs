/*
 * Manages the license list for the current group. On load it fills the expiry and max-count labels
 * from FSMain.Susers and builds the list view from FSMain.sLicense. The add, remove,
 * location-reset and expiry-update handlers each await remote calls made through FSMain, and most
 * of them then rebuild the list by calling get_license2. Each remote call is wrapped in a
 * one-element array and passed to Task.WhenAny. Because the array holds only one task, WhenAny
 * finishes when that task does, so reading Result afterwards does not block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CADGS_Setup
{
    public partial class FormLicense : Form
    {
        /// <summary>
        /// Read only by listView1_DrawColumnHeader, which uses it to choose how the header checkbox
        /// is drawn.
        /// </summary>
        private CheckBoxState state;

        public FormLicense()
        {
            InitializeComponent();
        }

        private void FormLicense_Load(object sender, EventArgs e)
        {
            this.lmandt.Text = FSMain.Susers.desc2;
            this.lMaxCnt.Text = FSMain.Susers.maxcount;
            // The hidden eMacAddress and eMyPC boxes are filled here because btnMacAdd_Click sends
            // their text to FSMain.save_license.
            this.eMacAddress.Text = Mac.GetOsID();
            this.eMyPC.Text = SystemInformation.ComputerName;
            this.get_license();
        }

        private void get_license()
        {
            // get_license2 is async void, so this call returns at its first await, and callers
            // continue before the list has been rebuilt.
            this.get_license2();
        }

        // license 등록
        private async void btnMacAdd_Click(object sender, EventArgs e)
        {
            var tasks = new Task<bool>[1];
            tasks[0] = FSMain.save_license(eMacAddress.Text, eMyPC.Text);

            var task_1 = await Task.WhenAny(tasks);
            // The list is reloaded only when the save reports true.
            if (task_1.Result)
            {
                get_license();
            }
        }

        // license 초기화
        private async void btnInit_Click(object sender, EventArgs e)
        {
            var tasks = new Task<bool>[1];
            tasks[0] = init_license2();
            var task_1 = await Task.WhenAny(tasks);
            // init_license2 has already removed the checked rows locally. This reload re-syncs the
            // list from the server only when at least one delete succeeded.
            if (task_1.Result)
            {
                get_license();
            }
        }

        // license 정보가져오기
        private async void get_license2()
        {
            listView1.View = View.Details;   // viewmode       
            listView1.GridLines = true;      // 줄긋기
            listView1.FullRowSelect = true;  // 라인 전체선택
            listView1.CheckBoxes = true;     // check box 보이기
            // SetHeight must run before rows are added so that every row gets the 30-pixel height.
            SetHeight(this.listView1, 30);

            listView1.BeginUpdate();         // listview 처리 start
           
            var tasks = new Task<bool>[1];
            tasks[0] = FSMain.GetAllDocuments_lincense2();          
            
            var task_1 = await Task.WhenAny(tasks);
            // When the fetch returns false, the existing columns and rows are left as they were,
            // but EndUpdate below still runs to balance BeginUpdate.
            if (task_1.Result)
            {
                listView1.Items.Clear();
                listView1.Columns.Clear();

                listView1.Columns.Add("사용자이메일", 200);
                // Column order is relied on elsewhere: init_license2 and init_license2_uuid read
                // SubItems[1] as the license id, so this column must stay second.
                listView1.Columns.Add("고유아이디", 100);
                listView1.Columns.Add("이름", 220, HorizontalAlignment.Left);            
                listView1.Columns.Add("전화번호", 80, HorizontalAlignment.Center);
                listView1.Columns.Add("만기일자", 120, HorizontalAlignment.Center);

                ListViewItem tt = new ListViewItem(new string[] { "aa1", "aa2", "" ,""});
                for (int i = 0; i < FSMain.sLicense.Count; i++)
                {
                    tt = new ListViewItem(new string[] { FSMain.sLicense[i].email, FSMain.sLicense[i].license, FSMain.sLicense[i].name, FSMain.sLicense[i].tel, FSMain.sLicense[i].desc2 });
                    listView1.Items.Add(tt);
                }
            }
            
            listView1.EndUpdate();           // listview 처리 END   

            // With no licenses yet, the email and password boxes are prefilled from opt.ini, and
            // the stored password is passed through Util.unprotect first. Otherwise both boxes are
            // cleared, so they start empty before a new email is added.
            if (FSMain.sLicense.Count < 1)
            {
                email.Text = Util.read_ini("Login", "email", "1", 132, FSMain.ExePath + "opt.ini").ToString();
                passwd.Text = Util.unprotect(Util.read_ini("Login", "password", "1", 1024, FSMain.ExePath + "opt.ini").ToString());
            }
            else
            {
                email.Text = "";
                passwd.Text = "";
            }
        }

        private void SetHeight(ListView LV, int height)
        {
            // A ListView's row height follows the height of its small image list. A 1-pixel-wide
            // image of the given height therefore sets the row height without showing a visible
            // icon.
            ImageList X = new ImageList();
            X.ImageSize = new Size(1, height); // 이 크기만큼으로 행높이를 설정
            listView1.SmallImageList = X;
        }

        // license 저장
        private async System.Threading.Tasks.Task<bool> save_license2(string license, string email_, string name_, string tel_)
        {           
            bool isdo = false;
            Dictionary<string, Object> docData1 = new Dictionary<string, Object>
            {
                { "gr_cd", FSMain.Fgr_cd},
                { "license", license},
                { "email", email_},
                { "name", name_},
                { "tel", tel_},
                { "desc2", FSMain.Susers.desc2 }
            };
            
            var tasks = new Task<bool>[1];
            // The license document is stored under the license value as its custom id, so saving
            // the same id again targets the same document.
            tasks[0] = FSMain.Add_Document_with_CustomID_2(FSMain.get_areauser(), FSMain.Fgr_cd, "license", license, docData1);
            
            var task_1 = await Task.WhenAny(tasks);
            if (task_1.Result)
            {                                
                Dictionary<string, Object> docData2 = new Dictionary<string, Object>
                {
                    {"desc2",  FSMain.Susers.desc2 }
                };

                var tasks_1 = new Task<bool>[1];
                // The user document's desc2 is updated only after the license document was
                // written. The method returns true only when both steps report success, and only
                // then is the list reloaded.
                tasks_1[0] = FSMain.Update_Field_1(FSMain.get_areauser(), license, docData2);                
                var task_2 = await Task.WhenAny(tasks_1);
                if (task_2.Result)
                {
                    get_license2();
                    isdo = true;
                }
            }
            return isdo;
        }

        // license 수정
        private async System.Threading.Tasks.Task<bool> save_license2_pre(string email_, string name_, string tel_)
        {
            bool isdo = false;

            if (FSMain.sLicense.Count > 0)
            {
                String license = FSMain.sLicense[0].license.ToString();
            }
            
            // Unlike save_license2, this stores the document under FSMain.Fuserid2 and leaves
            // desc2 out of the license document. It copies desc2 only onto the user document.
            Dictionary<string, Object> docData1 = new Dictionary<string, Object>
            {
                { "gr_cd", FSMain.Fgr_cd},
                { "license",FSMain.Fuserid2},
                { "email", email_},
                { "name", name_},
                { "tel", tel_}
            };

            var tasks = new Task<bool>[1];
            tasks[0] = FSMain.Add_Document_with_CustomID_2(FSMain.get_areauser(), FSMain.Fgr_cd, "license", FSMain.Fuserid2, docData1);
            var task_1 = await Task.WhenAny(tasks);
            if (task_1.Result)
            {
                Dictionary<string, Object> docData2 = new Dictionary<string, Object>
                {
                    {"desc2",  FSMain.Susers.desc2 }
                };

                var tasks_1 = new Task<bool>[1];
                tasks_1[0] = FSMain.Update_Field_1(FSMain.get_areauser(), FSMain.Fuserid2, docData2);
                var task_2 = await Task.WhenAny(tasks_1);
                if (task_2.Result)
                {
                    get_license2();
                    isdo = true;
                }        
            }
            return isdo;
        }

        private async Task<bool> init_license2()
        {
            bool isdo = false;
            if (listView1.CheckedIndices.Count < 1)
            {
                MessageBox.Show("라이센스 초기화하고자 하는 이메일을 를 먼저 선택 하세요.");
                return isdo;
            }
            try
            {
                // Checked rows are walked from the last checked index to the first so that
                // RemoveAt does not shift rows still to be visited. Example: rows 1 and 3 are
                // checked. Row 3 is removed first, and index 1 still points at the right row.
                for (int i = listView1.CheckedIndices.Count - 1; i >= 0; i--)
                {
                    int idx = listView1.CheckedIndices[i];

                    // 항목 선택 확인
                    ListViewItem[] sI = { listView1.Items[idx] };
                    foreach (ListViewItem eachItem in sI)
                    {
                        string license_ = eachItem.SubItems[1].Text; // 선택한 행의 2번째 sub item text값                       
                        // Ids of length 0 or 1 skip both remote calls, but the row is still
                        // removed from the list below.
                        if (license_.Length > 1)
                        {
                            var tasksdel = new Task<bool>[1];
                            tasksdel[0] = FSMain.Del_Document_with_CustomID_2(FSMain.get_areauser(), FSMain.Fgr_cd, "license", license_);

                            var task_del = await Task.WhenAny(tasksdel);
                            if (task_del.Result)
                            {
                                Dictionary<string, Object> docData1 = new Dictionary<string, Object>
                                {
                                    { "desc2", "2000-01-01"}
                                };
                                var tasks_1 = new Task<bool>[1];
                                // Once the license document is deleted, the user document's desc2
                                // is overwritten with a fixed value. The result of this update is
                                // not checked, and isdo becomes true as soon as the delete
                                // succeeds.
                                tasks_1[0] = FSMain.Update_Field_1(FSMain.get_areauser(), license_, docData1);
                                var task_2 = await Task.WhenAny(tasks_1);
                                isdo = true;
                            }

                        }

                        listView1.Items.RemoveAt(idx);
                    }
                }

                // The success message is shown once the loop finishes, whatever each call
                // returned. An exception skips the message and makes the method return false.
                MessageBox.Show("라이센스 초기화를 성공적으로 수행하였습니다");               
            }
            catch (Exception)
            {
                isdo = false;
            } 
            return isdo;
        }

        // 사용자 이메일 추가
        private async void button1_Click(object sender, EventArgs e)
        {
            // maxcount is parsed with Convert.ToInt32, which throws if the value is not numeric.
            // Example: with maxcount "5", adding is allowed at 4 entries and refused at 5.
            if (Convert.ToInt32(FSMain.Susers.maxcount) > FSMain.sLicense.Count)
            {
                // Sign-in must return non-null and leave Fuserid2 longer than 10 characters. The
                // new user's id is then taken from Fuserid2.
                if (FSMain.SignFirestoreDbWithEmailAuthentication2(email.Text.Trim(), passwd.Text.Trim(), FireStoreUpload.ApiKey, FireStoreUpload.ProjectId, true) != null && FSMain.Fuserid2.Length > 10)
                {                    
                    var tasks_1 = new Task<bool>[1];
                    tasks_1[0] = FSMain.GetAllDocuments_Users_exists2("ixderia", FSMain.Fuserid2);

                    var task_1 = await Task.WhenAny(tasks_1);
                    if (task_1.Result)
                    {
                        // The stored name combines centerid and name with an underscore, for
                        // example "X" and "Y" become "X_Y". The user must already exist, as
                        // checked by GetAllDocuments_Users_exists2, before this runs.
                        await save_license2(FSMain.Fuserid2, email.Text.Trim(), FSMain.Susers2.centerid + "_" + FSMain.Susers2.name, FSMain.Susers2.tel);
                    }
                }
                else
                {
                    MessageBox.Show("라이센스를 추가할수 없습니다.");
                }
            }
            else
            {
                MessageBox.Show("계약된 라이센스가 초과 하였습니다.");
            }
        }


        /// <summary>
        /// license uuid 초기화
        /// </summary>
        /// <returns></returns>
        private async Task<bool> init_license2_uuid()
        {            
            bool isdo = false;
           
            if (listView1.CheckedIndices.Count < 1)
            {
                MessageBox.Show("위치 초기화하고자 하는 이메일을 를 먼저 선택 하세요.");
                return isdo;
            }
           
            try
            {
                // As in init_license2, checked rows are visited from last to first. Here no rows
                // are removed and the list is not reloaded.
                for (int i = listView1.CheckedIndices.Count - 1; i >= 0; i--)
                {
                    int idx = listView1.CheckedIndices[i];

                    // 항목 선택 확인
                    ListViewItem[] sI = { listView1.Items[idx] };
                    foreach (var aa in sI)
                    {
                        string license_ = aa.SubItems[1].Text; // 선택한 행의 2번째 sub item text값                       
                        if (license_.Length > 1)
                        {
                            // Only the uuid and opt1 fields are blanked; the license document
                            // itself is kept.
                            Dictionary<string, Object> docData1 = new Dictionary<string, Object>
                                {
                                    { "uuid", ""},
                                   
                                    {"opt1",  "" }
                                };
                            var tasks_1 = new Task<bool>[1];
                            tasks_1[0] = FSMain.Update_Field_1(FSMain.get_areauser(), license_, docData1);
                            var task_2 = await Task.WhenAny(tasks_1);
                            // isdo becomes true for any id longer than one character, whatever the
                            // update returned.
                            isdo = true;
                        }
                    }

                }
               
                MessageBox.Show("위치 초기화를 성공적으로 수행하였습니다");
            }
            catch (Exception)
            {
                isdo = false;
            }
            return isdo;
        }

        // license uuid 
        private async void btninit_uuid_Click(object sender, EventArgs e)
        {
            var tasks = new Task<bool>[1];
            tasks[0] = init_license2_uuid();
            // The result is discarded, and the list is not refreshed afterwards.
            await Task.WhenAny(tasks);
        }

        

        private void lb_DrawItem(object sender, DrawItemEventArgs e)
        {

        }

        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            var flags = TextFormatFlags.LeftAndRightPadding;
            e.DrawBackground();
            // The checkbox is placed at the form's ClientRectangle location, not at the header
            // cell's bounds in e.
            CheckBoxRenderer.DrawCheckBox(e.Graphics, ClientRectangle.Location, state);
            e.DrawText(flags);
        }

        private async void btnManDt_Click(object sender, EventArgs e)
        {
            // Each existing license is saved again in turn, which copies the current
            // FSMain.Susers.desc2 into both its license document and its user document.
            // sLicense.Count is read again on every pass.
            for (int i = 0; i < FSMain.sLicense.Count; i++)
            {
                await save_license2(FSMain.sLicense[i].license, FSMain.sLicense[i].email, FSMain.sLicense[i].name, FSMain.sLicense[i].tel);
            }
            
        }
    }
}
