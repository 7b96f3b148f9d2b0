using Google.Cloud.Firestore;

namespace CADGS_Setup.Module
{
    // 사용자 문서 : users/{uid}
    [FirestoreData]
    public class users
    {
        [FirestoreProperty] public string uuid { get; set; }      // 사용중인 PC 고유번호
        [FirestoreProperty] public string opt1 { get; set; }      // 사용중인 PC 이름
        [FirestoreProperty] public string maxcount { get; set; }  // 라이센스 갯수
        [FirestoreProperty] public string desc2 { get; set; }     // 만기일자 yyyy-MM-dd
        [FirestoreProperty] public string centerid { get; set; }
        [FirestoreProperty] public string name { get; set; }
        [FirestoreProperty] public string tel { get; set; }
    }
}
