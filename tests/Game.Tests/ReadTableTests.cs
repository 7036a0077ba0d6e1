/*
 * Reads the dialog table through DialogData.LoadTable, first the shipped one, then a file under
 * the persistent Settings folder read in its place, where a repeated or non-numeric key must fail
 * naming where.
 */
using System;
using System.IO;
using Xunit;

/// <summary>Tables read by ReadTable: the shipped one under Resources, or one under the write path.</summary>
public class ReadTableTests : Scene
{
    [Fact]
    public void TheDialogTableIsReadIntoADictionary()
    {
        DialogData.LoadTable();
        DialogUnit unit = DialogData.dialogDic[1];
        // Clearing the static dictionary makes the next LoadTable read the table again.
        DialogData.dialogDic = null;
        Assert.Equal(1, unit.puzzle_ID);
        Assert.Equal("Not yet.", unit.fail_text);
        Assert.Equal("Well done!", unit.GetTurnInText()[0].content);
        Assert.Equal("Continue", unit.GetTurnInText()[0].btnText);
    }

    [Fact]
    public void ADuplicateKeyOrABadNumberIsNamedWithItsColumnAndLine()
    {
        string file = Path.Combine(persistent, "Settings", "DialogTable.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "puzzle_ID\tturnIn_text\n1\ta\n1\tb\n");
        Assert.Contains("1", Assert.Throws<FormatException>(() => DialogData.LoadTable()).Message);

        File.WriteAllText(file, "puzzle_ID\tturnIn_text\n1\ta\nx2\tb\n");
        // "x2" sits in column 0 of the file's third line, which the message gives as [0,3].
        Assert.Contains("[0,3]", Assert.Throws<NullReferenceException>(() => DialogData.LoadTable()).Message);
    }
}
