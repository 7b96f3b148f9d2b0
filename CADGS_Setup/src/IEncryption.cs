namespace CADGS_Setup
{
    // DESDll 이 구현하는 암복호화 인터페이스 (fendania 도 이 파일을 링크한다)
    internal interface IEncryption
    {
        string Helloworld(string aName);
        string ende(string type_, string key, string input);
    }

    internal enum DesType
    {
        Encrypt,
        Decrypt
    }
}
