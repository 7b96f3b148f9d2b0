// Host example: plays the CAD program's part for the plug-in on the GrxCAD stand-in. It opens a drawing, loads the
// plug-in, initializes it, and runs its commands with typed answers to their prompts (standard input, or Run's answers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;
using GrxCAD.Runtime;

namespace cadhost
{
    public class Host
    {
        readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        readonly List<string> answers = new List<string>();
        Func<string> more = () => null;
        TextWriter echo;
        Document drawing;

        public Document Doc => Application.DocumentManager.MdiActiveDocument;

        public static Host Start(string dwgPath = null, string pluginPath = null)
        {
            var h = new Host();
            Editor.Input = h.Next;
            if (dwgPath != null && File.Exists(dwgPath)) Application.DocumentManager.Open(dwgPath, false);
            else if (dwgPath != null) Application.DocumentManager.Add(null).Rename(Path.GetFullPath(dwgPath));
            else Application.DocumentManager.Add(null);
            h.drawing = h.Doc;
            var asm = Assembly.LoadFrom(pluginPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fendania.dll"));
            Type[] types;
            try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var t in types)
            {
                if (typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract) ((IExtensionApplication)h.Instance(t)).Initialize();
                foreach (var m in t.GetMethods())
                    foreach (var a in m.GetCustomAttributes<CommandMethodAttribute>()) h.commands[a.GlobalName] = m;
            }
            return h;
        }

        object Instance(Type t) => instances.TryGetValue(t, out var o) ? o : instances[t] = Activator.CreateInstance(t);

        string Next()
        {
            if (answers.Count == 0) return more();
            var a = answers[0];
            answers.RemoveAt(0);
            return a;
        }

        /// <summary>Runs the command with these answers, then what it sent to execute; gives back the command line text.</summary>
        public string Run(string command, params string[] answers) => Run(() => Execute(command.Trim()), answers);

        /// <summary>Runs the job (a call into the plug-in) as Run runs a command.</summary>
        public string Run(Action job, params string[] answers)
        {
            this.answers.AddRange(answers);
            var old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(new Tee(log, echo));
            try
            {
                job();
                for (var d = Doc; d != null && d.pending.Count > 0; d = Doc)
                {
                    var text = d.pending.Dequeue().Trim();
                    var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length > 0 && commands.ContainsKey(words[0].TrimStart('_', '.')))
                    {
                        this.answers.InsertRange(0, words.Skip(1));
                        Execute(words[0].TrimStart('_', '.'));
                    }
                    else Application.HostCommands.Add(text);
                }
            }
            finally { Console.SetOut(old); this.answers.Clear(); }
            return log.ToString();
        }

        void Execute(string name)
        {
            if (!commands.TryGetValue(name, out var m)) { Console.Out.WriteLine("Unknown command \"" + name + "\"."); return; }
            Console.Out.WriteLine("Command: " + name);
            HostApplicationServices.WorkingDatabase = Doc.Database;
            try { m.Invoke(m.IsStatic ? null : Instance(m.DeclaringType), null); }
            catch (System.Exception e) when (e is TargetInvocationException || e is TargetParameterCountException)
            {
                e = e.InnerException ?? e;
                Console.Out.WriteLine("\n; error: " + e.GetType().Name + ": " + e.Message);
            }
        }

        public void Save(string path = null)
        {
            var p = path ?? (drawing.Database.Filename.Length > 0 ? drawing.Database.Filename : drawing.Name);
            drawing.Database.SaveAs(p, DwgVersion.AC1032);
            drawing.Rename(drawing.Database.Filename);
        }

        class Tee : TextWriter
        {
            readonly TextWriter a, b;
            public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { a.Write(value); b?.Write(value); }
            public override void Write(string value) { a.Write(value); b?.Write(value); b?.Flush(); }
        }

        [STAThread]
        static int Main(string[] args)
        {
            var h = Start(args.Length > 0 ? args[0] : null);
            h.echo = Console.Out;
            h.more = Console.In.ReadLine;
            for (string line; (line = Console.In.ReadLine()) != null;)
                if (line.Trim().Length > 0) h.Run(line);
            if (args.Length > 0) h.Save();
            return 0;
        }
    }
}
