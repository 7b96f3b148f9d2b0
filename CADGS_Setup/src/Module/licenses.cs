using Google.Cloud.Firestore;

namespace CADGS_Setup.Module
{
    // 라이센스 문서 : users/{gr_cd}/license/{uid}
    [FirestoreData]
    public class licenses
    {
        [FirestoreProperty] public string gr_cd { get; set; }
        [FirestoreProperty] public string license { get; set; }
        [FirestoreProperty] public string email { get; set; }
        [FirestoreProperty] public string name { get; set; }
        [FirestoreProperty] public string tel { get; set; }
        [FirestoreProperty] public string desc2 { get; set; }
    }
}
