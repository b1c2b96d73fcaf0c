using System;

namespace AlriLia
{
    /// <summary>
    /// Prints a drawing as a program that uses the library does:
    /// PrintDrawing.exe drawing.dxf layouts (0 Model, 1 every layout but Model, 2 all of them).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: PrintDrawing.exe drawing.dxf layouts");
                return 2;
            }
            using (Printing printing = new Printing())
            {
                bool printed = printing.doPrint(args[0], int.Parse(args[1]));
                Console.WriteLine("doPrint returned " + printed);
                return printed ? 0 : 1;
            }
        }
    }
}
