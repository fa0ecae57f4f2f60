using System;
using System.IO;
using GTA;
using Host = StandIn.Host;
using World = StandIn.World;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SaveMyCar.Tests
{
    /// <summary>
    /// A game folder of the test's own holding the shipped scripts/SaveMyCar/ files, with the
    /// script loaded and played through the console host's actions.
    /// </summary>
    public abstract class Game : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "savemycar-" + Guid.NewGuid().ToString("N"));
        readonly string previous = Environment.CurrentDirectory;
        StringWriter output;

        protected Game()
        {
            string scripts = Path.Combine(folder, "scripts", "SaveMyCar");
            Directory.CreateDirectory(scripts);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game", "scripts", "SaveMyCar")))
                File.Copy(file, Path.Combine(scripts, Path.GetFileName(file)));
            Environment.CurrentDirectory = folder;
            Start();
        }

        /// <summary>Starts the game (again): a new world, the script created anew.</summary>
        protected void Start()
        {
            World.Reset();
            World.Out = output = new StringWriter();
            Host.Start();
        }

        /// <summary>Plays the actions and gives what the game showed meanwhile.</summary>
        protected string Play(params string[] actions)
        {
            output.GetStringBuilder().Clear();
            foreach (string action in actions)
                Host.Do(action);
            return output.ToString();
        }

        /// <summary>Looks at the car and presses the save key with the phone out.</summary>
        protected string Save(int number) => Play("look " + number, "phone on", "press 131", "wait 1000");

        protected static Vehicle Car(int number) => World.Vehicles.Find(v => v.number == number);

        protected static ScriptSettings Slot(int n) => ScriptSettings.Load($"scripts/SaveMyCar/slot{n}.ini");

        protected static void Settings(string key, string value) =>
            File.AppendAllText("scripts/SaveMyCar/SaveMyCar.ini", key + " = " + value + Environment.NewLine);

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
