// Starts the stand-in payment server of stubs/PaymentServer on 127.0.0.1 at the port given on the
// command line, and runs until it is ended.
using System;
using System.Threading;

namespace PaymentServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: PaymentServer <port>");
                Environment.ExitCode = 2;
                return;
            }

            using (new PaymentServer(port))
            {
                Console.WriteLine("Payment server stand-in listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
