// Stand-in for the MetaTrader 4 expert (a host program, not rebuilt): it does the expert's part and
// no more, calling the DLL's three exports and printing what they answer.
//   read <channel>                          readPipe(channel) in a loop, each order message printed
//   write <message>                         what writePipe(message) answers
//   box <title> <text> <seconds> <version>  what mBox answers
using System;
using NinjaMT4serverDLL;

namespace MT4Expert
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "read")
            {
                while (true)
                    Console.WriteLine(NtMtBridge.readPipe(args[1]));
            }
            if (args.Length == 2 && args[0] == "write")
            {
                Console.WriteLine(NtMtBridge.writePipe(args[1]));
                return 0;
            }
            if (args.Length == 5 && args[0] == "box")
            {
                Console.WriteLine(NtMtBridge.mBox(args[1], args[2], uint.Parse(args[3]), int.Parse(args[4])));
                return 0;
            }
            Console.Error.WriteLine("usage: MT4Expert.exe read <channel> | write <message> | box <title> <text> <seconds> <version>");
            return 2;
        }
    }
}
