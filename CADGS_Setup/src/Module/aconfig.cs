using Google.Cloud.Firestore;

namespace CADGS_Setup.Module
{
    // config/base 문서
    [FirestoreData]
    public class aconfig
    {
        [FirestoreProperty] public string sido1 { get; set; }
        [FirestoreProperty] public string sido2 { get; set; }
    }
}
