using CADGS_Setup.Module;
using Firebase.Auth;
using Google.Cloud.Firestore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CADGS_Setup
{
    // 로그인 정보와 Firestore 처리
    static class FSMain
    {
        public static string Fproject = "sasacap";
        public static string Fuserid = "";
        public static string Fuserid2 = "";
        public static string Femail = "";
        public static string Fpasswd = "";
        public static string FIsEmailVerified = "False";
        public static string FPhotoUrl = "";
        public static string FName = "";
        public static string FName2 = "";
        public static string BusiDiv = "1";     // 체험판 기한검사 (Login, LoginCAD 의 BusiDiv == "1")
        public static string BusiDiv3 = "";
        public static string mandt = "";
        public static int dayr = 0;
        public static string FLogin = "";
        public static string Fgr_cd = "";       // 라이센스 그룹 = 구매자 uid

        // opt.ini 위치 = 이 프로그램 폴더
        public static string ExePath = Path.GetDirectoryName(typeof(FSMain).Assembly.Location) + Path.DirectorySeparatorChar;
        // 설치폴더 = lic.txt, licdt.txt 위치 = 레지스트리 path
        public static string exepathbin = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "fendania", "BinA") + Path.DirectorySeparatorChar;

        public static FirestoreDb database;
        public static aconfig Saconfig;
        public static users Susers;
        public static users Susers2;
        public static List<licenses> sLicense = new List<licenses>();

        public static string get_areauser()
        {
            return "users";
        }

        public static string get_Bucket()
        {
            return FireStoreUpload.Bucket;
        }

        // 로그인 : Login 이 다음줄에서 읽으므로 필드는 돌아가기 전에 채운다
        public static Task<bool> SignFirestoreDbWithEmailAuthentication(string email, string password, string apiKey, string projectId)
        {
            FirebaseAuthLink a = SignIn(email, password, apiKey);
            if (a == null)
            {
                Util.InfoMsg("알림", "로그인에 실패하였습니다.\n" + signError);
                return Task.FromResult(false);
            }
            Fuserid = a.User.LocalId;
            Fgr_cd = a.User.LocalId;
            Femail = email;
            Fpasswd = password;
            FIsEmailVerified = a.User.IsEmailVerified.ToString();
            FPhotoUrl = a.User.PhotoUrl ?? "";
            FName = a.User.DisplayName ?? "";
            FireStoreUpload.FirToken = a.FirebaseToken;
            database = FirestoreDb.Create(projectId);
            return Task.FromResult(true);
        }

        // 추가할 사용자 로그인 : 현재 로그인은 그대로 둔다
        public static Task<bool> SignFirestoreDbWithEmailAuthentication2(string email, string password, string apiKey, string projectId, bool keep)
        {
            Fuserid2 = "";
            FirebaseAuthLink a = SignIn(email, password, apiKey);
            if (a != null)
            {
                Fuserid2 = a.User.LocalId;
            }
            return Task.FromResult(a != null);
        }

        static string signError = "";
        static FirebaseAuthLink SignIn(string email, string password, string apiKey)
        {
            try
            {
                return Task.Run(() => new FirebaseAuthProvider(new FirebaseConfig(apiKey)).SignInWithEmailAndPasswordAsync(email, password)).Result;
            }
            catch (Exception e)
            {
                signError = e.GetBaseException().Message;
                return null;
            }
        }

        public static async Task<bool> GetAllDocuments_Users_exists(string project, string uid)
        {
            try
            {
                DocumentSnapshot s = await database.Collection(get_areauser()).Document(uid).GetSnapshotAsync();
                Susers = s.ConvertTo<users>();
                return s.Exists;
            }
            catch (Exception) { return false; }
        }

        public static async Task<bool> GetAllDocuments_Users_exists2(string project, string uid)
        {
            try
            {
                DocumentSnapshot s = await database.Collection(get_areauser()).Document(uid).GetSnapshotAsync();
                Susers2 = s.ConvertTo<users>();
                return s.Exists;
            }
            catch (Exception) { return false; }
        }

        // 처음 로그인한 사용자 문서 (DisplayName : project_busidiv3_name_mandt)
        public static async Task<bool> save_user(string email, string passwd, string project, string busidiv3, string name, string mandt, string mandt2)
        {
            Dictionary<string, Object> docData = new Dictionary<string, Object>
            {
                { "uuid", "" },
                { "opt1", "" },
                { "maxcount", "0" },
                { "desc2", mandt },
                { "centerid", busidiv3 },
                { "name", name },
                { "tel", "" }
            };
            return await Set(database.Collection(get_areauser()).Document(Fuserid), docData);
        }

        // 이 PC 에 라이센스를 묶는다
        public static Task<bool> save_license(string device, string userName)
        {
            Dictionary<string, Object> docData = new Dictionary<string, Object>
            {
                { "uuid", device },
                { "opt1", userName }
            };
            return Update_Field_1(get_areauser(), Fuserid, docData);
        }

        public static async Task<bool> GetAllDocuments_lincense2()
        {
            sLicense.Clear();
            try
            {
                QuerySnapshot q = await database.Collection(get_areauser()).Document(Fgr_cd).Collection("license").GetSnapshotAsync();
                foreach (DocumentSnapshot d in q.Documents)
                {
                    sLicense.Add(d.ConvertTo<licenses>());
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        public static Task<bool> Add_Document_with_CustomID_2(string coll, string doc, string subColl, string subDoc, Dictionary<string, Object> data)
        {
            return Set(database.Collection(coll).Document(doc).Collection(subColl).Document(subDoc), data);
        }

        public static async Task<bool> Update_Field_1(string coll, string doc, Dictionary<string, Object> data)
        {
            try
            {
                await database.Collection(coll).Document(doc).UpdateAsync(data);
                return true;
            }
            catch (Exception) { return false; }
        }

        public static async Task<bool> Del_Document_with_CustomID_2(string coll, string doc, string subColl, string subDoc)
        {
            try
            {
                await database.Collection(coll).Document(doc).Collection(subColl).Document(subDoc).DeleteAsync();
                return true;
            }
            catch (Exception) { return false; }
        }

        static async Task<bool> Set(DocumentReference doc, Dictionary<string, Object> data)
        {
            try
            {
                await doc.SetAsync(data);
                return true;
            }
            catch (Exception) { return false; }
        }
    }
}
