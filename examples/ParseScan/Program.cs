using System;
using System.IO;
using SELVARIA;

namespace ParseScan
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ParseScan FILE");
                return 2;
            }

            ParserResult result = CommonParser.Parse(File.ReadAllText(args[0]));
            if (result == null)
            {
                Console.WriteLine("Nothing in the scan was recognised.");
                return 1;
            }

            Console.WriteLine("Parser: {0} ({1}) {2}", result.ParserId, result.IdentityCardPresenter.ParserType, result.Specification);
            foreach (var field in result.IdentityCardPresenter.ToDictionary())
            {
                Console.WriteLine("{0}: {1}", field.Key, field.Value);
            }
            return 0;
        }
    }
}
