namespace fendania
{
    public enum DesType
    {
        Encrypt = 0,
        Decrypt = 1
    }

    // DESDll 의 암호화 인터페이스
    public interface IEncryption
    {
        string Helloworld(string aName);
        string ende(string type_, string key, string input);
    }
}
