// Stand-in for the SQLite plug-in of the Unity Asset Store that the chat database uses (SQLiteDB,
// SQLiteQuery), over Mono.Data.Sqlite from Mono. As in the plug-in, a query is one statement: the
// first of the text given; it throws on SQL that doesn't prepare.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection connection;

    public void Open(string path)
    {
        connection = new SqliteConnection("Data Source=" + path);
        connection.Open();
    }

    public void Close()
    {
        if (connection != null)
        {
            connection.Close();
            connection = null;
        }
    }
}

public class SQLiteQuery
{
    SqliteCommand command;
    SqliteDataReader reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        command = new SqliteCommand(FirstStatement(query), db.connection);
        try
        {
            reader = command.ExecuteReader();
        }
        catch
        {
            command.Dispose();
            throw;
        }
    }

    /// <summary>The text up to the first ';' outside quotes.</summary>
    static string FirstStatement(string sql)
    {
        char quote = '\0';
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (quote != '\0')
            {
                if (c == quote) quote = '\0';
            }
            else if (c == '\'' || c == '"' || c == '`') quote = c;
            else if (c == '[') quote = ']';
            else if (c == ';') return sql.Substring(0, i + 1);
        }
        return sql;
    }

    /// <summary>Moves to the next row; false when there is none.</summary>
    public bool Step()
    {
        return reader.Read();
    }

    object Value(string column)
    {
        int i = reader.GetOrdinal(column);
        return reader.IsDBNull(i) ? null : reader.GetValue(i);
    }

    public string GetString(string column)
    {
        return Convert.ToString(Value(column), CultureInfo.InvariantCulture);
    }

    public int GetInteger(string column)
    {
        return Convert.ToInt32(Value(column), CultureInfo.InvariantCulture);
    }

    public double GetDouble(string column)
    {
        return Convert.ToDouble(Value(column), CultureInfo.InvariantCulture);
    }

    public void Release()
    {
        reader.Dispose();
        command.Dispose();
    }
}

namespace SQLite
{
    /// <summary>The plug-in's namespace, which the game's code imports.</summary>
    internal static class SQLiteNamespace { }
}
