/*
 * Runs the console program end to end. Each test writes XML to a temporary file, passes that path
 * as the only argument, feeds scripted answers through standard input, and then checks both the
 * captured output and the file. Run replaces the process-wide console reader and writer before
 * invoking the entry point, so each call's output comes back as one string.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Three wire elements sit at different depths, one nested inside another wire, so a count of 3
    /// shows that nested wires are reached too.
    /// </summary>
    const string Schematic =
        "<schematic><wire counter=\"5\" /><group><wire counter=\"2\"><wire /></wire></group><part /></schematic>";

    static string Run(string input, params string[] args)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        // The string array is wrapped in an object array because Invoke spreads that outer array
        // over the entry point's parameters.
        Assembly.Load("Program").EntryPoint!.Invoke(null, new object[] { args });
        return output.ToString();
    }

    static string WriteTemp(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void LoadAndPrintLeavesFileWhenNotCleared()
    {
        string path = WriteTemp(Schematic);
        string output = Run("\nn\n", path);
        Assert.Contains("<part />", output);
        Assert.Equal(Schematic, File.ReadAllText(path));
    }

    [Fact]
    public void ClearCountsEveryWireAndLeavesFileWhenNotSaved()
    {
        string path = WriteTemp(Schematic);
        string output = Run("\ny\nn\n", path);
        Assert.Contains("3 Wires bearbeitet.", output);
        Assert.Equal(Schematic, File.ReadAllText(path));
    }

    [Fact]
    public void SaveAndImportOverwritesFile()
    {
        string path = WriteTemp(Schematic);
        Run("\ny\ny\n", path);
        XElement saved = XElement.Load(path);
        Assert.Equal("1", (string)saved.Attribute("import"));
        // The innermost wire had no counter attribute, yet it also ends up with "?".
        Assert.Equal(new[] { "?", "?", "?" }, saved.Descendants("wire").Select(w => (string)w.Attribute("counter")));
        Assert.Single(saved.Descendants("part"));
    }

    [Fact]
    public void ErrorsEndWithTheirOwnMessageAndWriteNothing()
    {
        string output = Run("\n");
        Assert.Contains("No file path provided as argument.", output);
        Assert.DoesNotContain("File does not exist", output);
        // A new GUID file name gives a path that does not exist yet.
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        output = Run("\n", missing);
        Assert.Contains("File does not exist: " + missing, output);
        Assert.DoesNotContain("XElement", output);
        Assert.False(File.Exists(missing));
        string path = WriteTemp("not xml");
        Assert.Contains("An error occurred while processing the XElement:", Run("\ny\ny\n", path));
        Assert.Equal("not xml", File.ReadAllText(path));
    }
}
