/*
 * Runs SQLiteAccess over one user's chat database in the persistent folder. It opens the database
 * by user and version, then creates, writes, updates, reads and counts rows of a table. It also
 * drops a table that an insert cannot fit and stores fractional numbers under a decimal-comma
 * culture. Each test sets UserManager.current; Dispose closes the database and clears the user
 * before the base Scene cleanup.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xunit;

/// <summary>The chat database of a user (SQLiteAccess over the SQLite plug-in's stand-in).</summary>
public class ChatDatabaseTests : Scene, System.IDisposable
{
    class ChatRow : SQLiteParentClass
    {
        public int msgId;
        public string text;
        public double time;

        public override SQLiteParentClass AssignValue(string[] values)
        {
            // Columns arrive as strings in field order (msgId, text, time).
            return new ChatRow { msgId = int.Parse(values[0]), text = values[1], time = double.Parse(values[2]) };
        }
    }

    class NewerChatRow : ChatRow
    {
        /// <summary>
        /// This extra column is missing from chat_5, so inserting this row makes the insert fail,
        /// and the table is dropped.
        /// </summary>
        public int initiator;
    }

    void System.IDisposable.Dispose()
    {
        SQLiteAccess.getInstance().CloseDB();
        UserManager.current = null;
        Dispose();
    }

    [Fact]
    public void RowsAreWrittenReadAndCountedAndATableThatErrorsIsDropped()
    {
        UserManager.current = new USER { ID = 42 };
        Directory.CreateDirectory(persistent);
        // An empty file under the version 1 name is made first; opening version 2 must delete it
        // and create the version 2 file.
        File.WriteAllText(Path.Combine(persistent, "ZenretecChatDB_1_42.db"), "");
        var db = SQLiteAccess.getInstance();
        Assert.True(db.InitSqlite(42, 2));
        Assert.False(File.Exists(Path.Combine(persistent, "ZenretecChatDB_1_42.db")));
        Assert.True(File.Exists(Path.Combine(persistent, "ZenretecChatDB_2_42.db")));

        db.CreateTable("chat_5", new ChatRow(), new[] { "msgId" });
        // A second CreateTable on an existing name must not fail.
        db.CreateTable("chat_5", new ChatRow(), new[] { "msgId" });
        db.InsertData("chat_5", new ChatRow { msgId = 1, text = "it's [me]", time = 10.5 });
        db.InsertData("chat_5", new ChatRow { msgId = 2, text = "hello", time = 11 });
        db.UpdateData("chat_5", "msgId", "2", new ChatRow { msgId = 2, text = "edited", time = 12 });

        List<ChatRow> rows = db.ReadData<ChatRow>("chat_5", new ChatRow());
        // The text with an apostrophe and brackets must come back unchanged; SumCount over msgId
        // is 1 + 2 = 3.
        Assert.Equal(new[] { "edited", "it's [me]" }, rows.ConvertAll(r => r.text));
        Assert.Equal(10.5, db.ReadData<double>("chat_5", "msgId", "1", "time"));
        Assert.Equal(2, db.GetTableDataCount("chat_5"));
        Assert.Equal(1, db.GetDataCount("chat_5", "text", "it's [me]"));
        Assert.Equal(3, db.SumCount("chat_5", "msgId"));
        Assert.True(db.CheckDataExist("chat_5", "msgId", "2"));

        db.InsertData("chat_5", new NewerChatRow { msgId = 3, text = "x", initiator = 1 });
        Assert.False(db.CheckTableExist("chat_5"));
    }

    [Fact]
    public void AFractionalTimeIsWrittenUnderACommaDecimalCulture()
    {
        UserManager.current = new USER { ID = 42 };
        Directory.CreateDirectory(persistent);
        var db = SQLiteAccess.getInstance();
        Assert.True(db.InitSqlite(42, 2));
        db.CreateTable("chat_5", new ChatRow(), new[] { "msgId" });
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under de-DE, 10.5 formats as "10,5"; the insert must still succeed, leaving the table in
        // place, and read back as 10.5. The culture belongs to the running thread and is restored
        // in finally.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            db.InsertData("chat_5", new ChatRow { msgId = 1, text = "a", time = 10.5 });
            Assert.True(db.CheckTableExist("chat_5"));
            Assert.Equal(10.5, db.ReadData<double>("chat_5", "msgId", "1", "time"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
