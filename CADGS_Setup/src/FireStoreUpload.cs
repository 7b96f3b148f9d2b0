using Firebase.Auth;
using Firebase.Storage;
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CADGS_Setup
{
internal class FireStoreUpload
{
    public static string ApiKey = "YOUR_FIREBASE_API_KEY";
    public static string Bucket = "sample-bucket.example";
    public static string Bucketn = "gs://sample-bucket.example";
    public static string AuthEmail = "user@mail.example";
    public static string AuthPassword = "YOUR_PASSWORD";
    public static string ProjectId = "sample-project";
    public static Task<FirebaseAuthLink> asignAuth = null;
    public static String FirToken = "";
    public static DateTime preDate = System.DateTime.Now;

    public static async void Sign_AuthLink_First()
    {
        DateTime nowDate = System.DateTime.Now;

        FirebaseAuthLink a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey))
          .SignInWithEmailAndPasswordAsync(FSMain.Femail,
              FSMain.Fpasswd);

        FirToken = a.FirebaseToken;
        preDate = nowDate;
    }
    public static async void Sign_AuthLink()
    {
        DateTime nowDate = System.DateTime.Now;
        if (DateTime.Compare(nowDate, preDate.AddMinutes(5)) >= 0)
        {
            //데이터 5분이내 갱신안할시
            FirebaseAuthLink a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey))
            .SignInWithEmailAndPasswordAsync(FSMain.Femail,
                FSMain.Fpasswd);
            FirToken = a.FirebaseToken;
        }

        preDate = nowDate;

        return;
    }
    public static async Task<String> Upload_Run(PictureBox pbox, ProgressBar pb, string folder, string filename = "", string tName = "", string bucket_ = "")
    {
        Sign_AuthLink();

        if (bucket_.Equals(""))
        {
            Bucket = FSMain.get_Bucket();
        }
        else if (bucket_.Equals("user"))
        {
            Bucket = "sample-bucket.example";
        }
            
        String result = "yes";
            string[] folders = folder.Split('^');
            if (folders.Length == 1 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);

                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 2 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));
                    var cancellation = new CancellationTokenSource();
                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 3 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));
                    var cancellation = new CancellationTokenSource();
                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(folders[2])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 4 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));
                    var cancellation = new CancellationTokenSource();
                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(folders[2])
                        .Child(folders[3])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }

        return result;
    }

    public static async Task<String> Upload_Run_pre(PictureBox pbox, ProgressBar pb, string folder, string filename = "", string tName = "")
    {
        Sign_AuthLink();
        Bucket = FSMain.get_Bucket();

        String result = "yes";
        string[] folders = folder.Split('^');
        if (folders.Length == 1 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    var a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey)).SignInWithEmailAndPasswordAsync(FSMain.Femail, FSMain.Fpasswd);      // 로그인

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(a.FirebaseToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };
                
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 2 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    var a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey)).SignInWithEmailAndPasswordAsync(FSMain.Femail, FSMain.Fpasswd);      // 로그인

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(a.FirebaseToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 3 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    var a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey)).SignInWithEmailAndPasswordAsync(FSMain.Femail, FSMain.Fpasswd);      // 로그인

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(a.FirebaseToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(folders[2])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 4 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    var a = await new FirebaseAuthProvider(new FirebaseConfig(ApiKey)).SignInWithEmailAndPasswordAsync(FSMain.Femail, FSMain.Fpasswd);      // 로그인

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(a.FirebaseToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(folders[2])
                        .Child(folders[3])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        pb.Value = e.Percentage;
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }

        return result;
    }

    public static async Task<String> Upload_Run(PictureBox pbox, string folder, string filename = "", string tName = "")
    {
        try
        {
            Bucket = FSMain.get_Bucket();

            string[] folders = folder.Split('^');
            if (folders.Length == 1 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);

                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 2 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        Console.WriteLine($"Progress: {e.Percentage} %");
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else if (folders.Length == 3 && File.Exists(filename))
            {
                Stream stream;
                try
                {
                    stream = File.Open(filename, FileMode.Open);
                    FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

                    var cancellation = new CancellationTokenSource();

                    var task = new FirebaseStorage( // Firebase 참조
                        Bucket,
                        new FirebaseStorageOptions
                        {
                            AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                            ThrowOnCancel = true
                        })
                        .Child(folders[0])
                        .Child(folders[1])
                        .Child(folders[2])
                        .Child(tName)
                        .PutAsync(stream, cancellation.Token);    //파일 경로

                    task.Progress.ProgressChanged += (s, e) =>
                    {
                        Console.WriteLine($"Progress: {e.Percentage} %");
                    };

                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                    return "yes";
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            else
            {
             return "yes";
            }
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
    }


    public static async Task<String> Download_Run(PictureBox pbox, string folder, string tName = "")
    {
        Sign_AuthLink();
        Bucket = FSMain.get_Bucket();
        String result = "yes";
        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
        }
        catch (Exception e)
        {
            result = "no" + e.Message.ToString();
        }
        return result;
    }

    public static async Task<String> Download_Run2(PictureBox pbox, ProgressBar pb, string folder, string tName = "", string bucket_ = "")
    {
        Sign_AuthLink();
        if (bucket_.Equals(""))
        {
            Bucket = FSMain.get_Bucket();
        }
        else if (bucket_.Equals("user"))
        {
            Bucket = "sample-bucket.example";
        }
        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);

                    if (e.Message.Contains("Not Found"))
                    {
                        return "no 해당파일 없음";
                    }

                    return "no" + e.Message.ToString();
                }
            }

            if (folders.Length == 4)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(folders[3])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    pbox.LoadAsync(await task);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
        return "yes";
    }

    public static async Task<String> Download_Run3(ProgressBar pb, string folder, string LocalName, string tName = "", bool progress = true)
    {
        Sign_AuthLink();
        Bucket = FSMain.get_Bucket();
        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }

            if (folders.Length == 4)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(folders[3])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
        return "yes";
    }

    public static string Delete_Storage_Run3(ProgressBar pb, string folder, string tName = "")
    {
        Sign_AuthLink();
        Bucket = FSMain.get_Bucket();
        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .DeleteAsync();

                return "yes";
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .DeleteAsync();
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .DeleteAsync();

                return "yes";
            }

            if (folders.Length == 4)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(folders[3])
                    .Child(tName)
                    .DeleteAsync();

                return "yes";
            }

            return "yes";
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
    }

    public static async Task<String> Download_delete_folder(string folder, string tName = "", string bucket_ = "")
    {
        Sign_AuthLink();

        if (bucket_.Equals(""))
        {
            Bucket = FSMain.get_Bucket();
        }
        else if (bucket_.Equals("user"))
        {
            Bucket = "sample-bucket.example";
        }

        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var taskd = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .DeleteAsync();
                try
                {
                    await taskd;
                }
                catch (Exception e)
                {
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .DeleteAsync();

                try
                {
                    await task;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .DeleteAsync();

                try
                {
                    await task;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }

            if (folders.Length == 4)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(folders[3])
                    .Child(tName)
                    .DeleteAsync();

                try
                {
                    await task;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
        return "yes";
    }


    public static async Task<String> Download_Run6(string folder, string LocalName, string tName = "")
    {
        Sign_AuthLink();
        Bucket = FSMain.get_Bucket();
        try
        {
            FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(ApiKey));

            string[] folders = folder.Split('^');

            if (folders.Length == 1)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 2)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 3)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
            if (folders.Length == 4)
            {
                var cancellation = new CancellationTokenSource();

                var task = new FirebaseStorage( // Firebase 참조
                    Bucket,
                    new FirebaseStorageOptions
                    {
                        AuthTokenAsyncFactory = () => Task.FromResult(FirToken),
                        ThrowOnCancel = true
                    })
                    .Child(folders[0])
                    .Child(folders[1])
                    .Child(folders[2])
                    .Child(folders[3])
                    .Child(tName)
                    .GetDownloadUrlAsync();

                try
                {
                    Console.WriteLine("Download link:\n" + await task);
                    task.Result.ToString();

                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                        using (WebClient Client = new WebClient())
                        {
                            Client.DownloadFile(task.Result.ToString(), LocalName);
                        }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception was thrown: {0}", e);
                    return "no" + e.Message.ToString();
                }
            }
        }
        catch (Exception e)
        {
            return "no" + e.Message.ToString();
        }
        return "yes";
    }
}
}
