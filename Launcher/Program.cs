// The start: boots the game on the engine stand-in and runs it in real time (about 60 frames a second)
// until Application.Quit or the end of its input; each input line is one touch (see Start.Touch).
//   dotnet run --project Launcher [-- --debug]      (data folder: GAME_DATA_PATH)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Start.Setup(null, args.Contains("--debug"));

            var lines = new ConcurrentQueue<string>();
            bool ended = false;
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
                Volatile.Write(ref ended, true);
            }) { IsBackground = true };
            reader.Start();

            var clock = Stopwatch.StartNew();
            double last = 0, blockedSince = -1;
            while (!Engine.QuitRequested)
            {
                // At most one touch a frame, and only once the screen takes touches (or after 20 s of waiting).
                double now = clock.Elapsed.TotalSeconds;
                if (Start.Ready) blockedSince = -1;
                else if (blockedSince < 0) blockedSince = now;
                if (blockedSince < 0 || now - blockedSince > 20)
                {
                    bool done = Volatile.Read(ref ended);
                    if (lines.TryDequeue(out var line))
                    {
                        var output = Start.Touch(line);
                        if (output.Length > 0) Console.WriteLine(output);
                    }
                    else if (done)
                    {
                        Application.Quit();
                        break;
                    }
                }
                Engine.Step((float)Math.Min(now - last, 0.1));
                last = now;
                int wait = (int)(1000.0 / 60 - (clock.Elapsed.TotalSeconds - now) * 1000);
                if (wait > 0) Thread.Sleep(wait);
            }
            if (Engine.Exceptions.Count > 0) Console.Error.WriteLine(Engine.Exceptions.Count + " exception(s) in the game's callbacks");
            return 0;
        }
    }
}
