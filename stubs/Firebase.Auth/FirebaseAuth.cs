// Stand-in for the Firebase.Auth sign-in client (FirebaseAuthentication.net 3.x surface that the setup
// program calls). There is no sign-in service here: every sign-in and mail request is refused.
using System;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseConfig
    {
        public FirebaseConfig(string apiKey)
        {
        }
    }

    public class FirebaseAuthProvider
    {
        public FirebaseAuthProvider(FirebaseConfig config)
        {
        }

        public Task<FirebaseAuthLink> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            return Task.FromException<FirebaseAuthLink>(new FirebaseAuthException($"Sign-in of {email} refused: no sign-in service is available."));
        }

        public Task SendEmailVerificationAsync(string firebaseToken)
        {
            return Task.FromException(new FirebaseAuthException("Verification mail refused: no sign-in service is available."));
        }
    }

    public class FirebaseAuthException : Exception
    {
        public FirebaseAuthException(string message) : base(message)
        {
        }
    }

    // Result of a sign-in; the stand-in never produces one.
    public class FirebaseAuthLink
    {
        internal FirebaseAuthLink()
        {
        }

        public string FirebaseToken { get; internal set; }
        public User User { get; internal set; }
    }

    public class User
    {
        public string LocalId { get; internal set; }
        public string DisplayName { get; internal set; }
        public string PhotoUrl { get; internal set; }
        public bool IsEmailVerified { get; internal set; }
    }
}
