/*
 * Console tool that loads the XML file named by the first argument, prints it, and asks whether to
 * clear wire counters. Answering "y" sets the counter attribute of every descendant wire element
 * to "?" in memory. A second "y" then marks the root with import="1" and writes the result back
 * over the same file.
 */
using System;
using System.Linq;
using System.Xml.Linq;

class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("Hello, this is the Demo!");
        Console.WriteLine("Press Enter to continue...");
        // The pause comes before the argument check, so even a run without a path waits for Enter
        // first.
        Console.ReadLine();
        string filePath = "";

        try
        {
            // Check for file path argument
            if (args != null && args.Length > 0)
            {
                filePath = args[0];
            }
            else
            {
                Console.WriteLine("No file path provided as argument.");
                return;
            }
            if (!System.IO.File.Exists(filePath)){
                Console.WriteLine($"File does not exist: {filePath}");
                return;
            }
            // Lade die XML-Datei
            try
            {
                // Loads the whole document; malformed XML throws here and lands in the inner
                // catch, which prints the message.
                XElement schematic = XElement.Load(filePath);
                Console.WriteLine("\n\n\n");
                Console.WriteLine(schematic.ToString(SaveOptions.None));
                Console.WriteLine("\n\n\n");
                Console.Write("Clear wire counter? (y/n): ");
                String eingabe = Console.ReadLine();
                // ReadLine returns null at end of input, so the null-conditional makes that count
                // as "no"; " Y " is accepted.
                if (eingabe?.Trim().ToLower() == "y")
                {
                    // Finde alle wire-Tags im XML-Dokument
                    var wires = schematic.Descendants("wire").ToList();

                    // Durchlaufe jedes wire-Tag und setze das counter-Attribut auf "?"
                    foreach (var wire in wires)
                    {
                        // Adds the attribute where it is missing and replaces it where present;
                        // Descendants does not include the root itself.
                        wire.SetAttributeValue("counter", "?");
                    }
                    Console.WriteLine($"{wires.Count} Wires bearbeitet.");
                    Console.WriteLine("\n\n\n");
                    Console.Write("Save & Import? (y/n): ");
                    eingabe = Console.ReadLine();
                    if (eingabe?.Trim().ToLower() == "y")
                    {
                        // Saving is only offered after clearing, so answering "n" at the first
                        // prompt leaves the file untouched.
                        schematic.SetAttributeValue("import", "1");
                        // Overwrites the input file in place.
                        schematic.Save(filePath);
                        Console.WriteLine("\n\n\n");
                        Console.WriteLine(schematic.ToString(SaveOptions.None));
                        Console.ReadLine();
                    }
                }
            }
            catch (Exception xmlEx)
            {
                Console.WriteLine("An error occurred while processing the XElement:");
                Console.WriteLine(xmlEx.Message);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("An unexpected error occurred:");
            Console.WriteLine(ex.Message);
        }
    }
}
