// The host's part: starts the engine stand-in on scene 0 and turns typed lines (keyboard or a piped script) into input.
using System;
using System.Globalization;
using StandIn;

static class Program
{
    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads the same on every machine. A comma
    /// decimal throws FormatException, which the catch below reports.
    /// </summary>
    static float Num(string s) => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

    static void Main()
    {
        Host.LogWriter = Console.Out;
        Host.Start(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int sp = line.IndexOf(' ');
            // cmd is the text before the first space. rest is everything after it, trimmed, or
            // empty when the line has no space.
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (cmd)
                {
                    // tap, press, release, set and key advance one Step after the input. drag,
                    // axis and wait do not call Step here.
                    case "tap": Host.Tap(rest); Host.Step(); break;
                    case "press": Host.Press(rest); Host.Step(); break;
                    case "release": Host.Release(rest); Host.Step(); break;
                    case "drag":
                    {
                        string[] p = rest.Split(' ');
                        int n = p.Length;
                        // The last two words are DX and DY and all words before them form the
                        // path, so a path may contain spaces. With fewer than two words the count
                        // goes negative and string.Join throws ArgumentOutOfRangeException.
                        Host.Drag(string.Join(" ", p, 0, n - 2), Num(p[n - 2]), Num(p[n - 1]));
                        break;
                    }
                    case "set":
                    {
                        // Splitting at the last space lets the path hold spaces but not the value.
                        // With no space, i is -1 and Substring throws ArgumentOutOfRangeException.
                        int i = rest.LastIndexOf(' ');
                        Host.Set(rest.Substring(0, i), rest.Substring(i + 1));
                        Host.Step();
                        break;
                    }
                    case "axis":
                    {
                        int i = rest.LastIndexOf(' ');
                        Host.Axis(rest.Substring(0, i), Num(rest.Substring(i + 1)));
                        break;
                    }
                    case "key": Host.Key(rest); Host.Step(); break;
                    case "wait": Host.Wait(Num(rest)); break;
                    case "look": foreach (string l in Host.Look()) Console.WriteLine(l); break;
                    case "quit": return;
                    default: Console.WriteLine("commands: tap PATH, press PATH, release PATH, drag PATH DX DY, set PATH VALUE, axis NAME VALUE, key NAME, wait SECONDS, look, quit"); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException)
            {
                // Only parse and index errors are reported, and the loop reads on. Any other
                // exception ends the program.
                Console.WriteLine("bad input: " + line);
            }
        }
    }
}
