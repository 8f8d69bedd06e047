// Stand-in for the LibZaeem library (Z, ZMath, ZOleDB), which no registry serves. It holds only the
// members that src/ calls, written from their callers. ZOleDB keeps the Access database as a
// SQLite database in the same file, made from EmergencyCupboard.sql when it does not exist yet.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;

namespace LibZaeem
{
    public static class Z
    {
        // Ini files: [SECTION] and key=value lines; section and key names match whatever their case.
        public static string ini_value_read(string file, string section, string key)
        {
            List<string> lines = ini_lines(file);
            int i = ini_find(lines, section, key);
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1);
        }

        public static void ini_value_write(string file, string section, string key, string value)
        {
            List<string> lines = ini_lines(file);
            int i = ini_find(lines, section, key);
            if (i >= 0)
                lines[i] = key + "=" + value;
            else
            {
                int s = lines.FindIndex(l => ini_is_section(l, section));
                if (s < 0)
                {
                    lines.Add("[" + section + "]");
                    s = lines.Count - 1;
                }
                int end = s + 1;
                while (end < lines.Count && !lines[end].Trim().StartsWith("[")) end++;
                lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(file, lines);
        }

        public static bool ini_section_exists(string file, string section, string key)
        {
            return ini_find(ini_lines(file), section, key) >= 0;
        }

        private static List<string> ini_lines(string file)
        {
            if (!File.Exists(file)) File.WriteAllText(file, "");
            return new List<string>(File.ReadAllLines(file));
        }

        private static bool ini_is_section(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static int ini_find(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                    inSection = ini_is_section(line, section);
                else if (inSection && line.Contains("=") &&
                         string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public static int toInt(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }

        public static bool toBool(string text)
        {
            return string.Equals(text, "True", StringComparison.OrdinalIgnoreCase);
        }

        public static string b64encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string b64decode(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }

        public static string string_copy(string text, int start, int length)
        {
            return text.Substring(start, length);
        }

        public static string string_format(int number, string pattern)
        {
            return number.ToString(pattern);
        }

        public static DateTime calendar_date_format(string text, string pattern)
        {
            return DateTime.ParseExact(text, pattern, CultureInfo.CurrentCulture);
        }

        public static int current_year
        {
            get { return DateTime.Today.Year; }
        }

        public static int current_month
        {
            get { return DateTime.Today.Month; }
        }

        public static bool file_exists(string file)
        {
            return File.Exists(file);
        }

        public static void execute_shell(string command)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start(new ProcessStartInfo("cmd.exe", "/c " + command) { UseShellExecute = false, CreateNoWindow = true });
            else
                Process.Start("/bin/sh", "-c \"" + command.Replace("\"", "\\\"") + "\"");
        }

        public static void exception_handler(Exception ex)
        {
            show_warning(ex.Message);
        }

        public static void show_message(string text)
        {
            MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void show_warning(string text)
        {
            MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool show_question(string text, string title)
        {
            return MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static string get_string(string prompt, string title, string defaultText)
        {
            return Microsoft.VisualBasic.Interaction.InputBox(prompt, title, defaultText);
        }

        public static PrintDocument pr_document_new()
        {
            return new PrintDocument();
        }

        public static bool pr_print_dialog_show(PrintDocument document)
        {
            using (PrintDialog dialog = new PrintDialog { Document = document })
                return dialog.ShowDialog() == DialogResult.OK;
        }

        public static void pr_set_title(PrintDocument document, string title)
        {
            document.DocumentName = title;
        }

        public static void pr_document_add(PrintDocument document, PrintPageEventHandler handler)
        {
            document.PrintPage += handler;
        }

        public static void pr_document_print(PrintDocument document)
        {
            document.Print();
        }
    }

    public static class ZMath
    {
        private static readonly Random random = new Random();

        // Both ends are included.
        public static int random_int(int min, int max)
        {
            return random.Next(min, max + 1);
        }
    }

    public class ZOleDB
    {
        private readonly string file;
        private SqliteConnection connection;

        public ZOleDB(string file)
        {
            this.file = file;
        }

        public void Open()
        {
            bool isNew = !File.Exists(file);
            connection = new SqliteConnection("Data Source=" + Path.GetFullPath(file));
            connection.Open();
            if (isNew)
            {
                string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.ChangeExtension(Path.GetFileName(file), ".sql"));
                Command(File.ReadAllText(schema)).ExecuteNonQuery();
            }
        }

        public void Close()
        {
            connection.Close();
        }

        /// <summary>
        /// Rows in the order the SQL gives them; an empty array when none match, null when the
        /// command fails.
        /// </summary>
        public DataRow[] ExecuteCommandReturn(string sql)
        {
            try
            {
                return Rows(Command(sql));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public DataRow SelectRow(string table, string field, string value)
        {
            DataRow[] rows = Rows(Command("SELECT * FROM [" + table + "] WHERE [" + field + "] = @p0", value));
            return rows.Length > 0 ? rows[0] : null;
        }

        public void InsertRow(string table, string[] fields, string[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++) names[i] = "@p" + i;
            Command("INSERT INTO [" + table + "] ([" + string.Join("], [", fields) + "]) VALUES (" + string.Join(", ", names) + ")", values).ExecuteNonQuery();
        }

        public void UpdateRows(string table, string[] fields, string[] values, string whereField, string whereValue)
        {
            string[] sets = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++) sets[i] = "[" + fields[i] + "] = @p" + i;
            string[] all = new string[values.Length + 1];
            values.CopyTo(all, 0);
            all[values.Length] = whereValue;
            Command("UPDATE [" + table + "] SET " + string.Join(", ", sets) + " WHERE [" + whereField + "] = @p" + values.Length, all).ExecuteNonQuery();
        }

        public void DeleteRow(string table, string field, string value)
        {
            Command("DELETE FROM [" + table + "] WHERE [" + field + "] = @p0", value).ExecuteNonQuery();
        }

        private SqliteCommand Command(string sql, params string[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        private static DataRow[] Rows(SqliteCommand command)
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = command.ExecuteReader())
                table.Load(reader);
            DataRow[] rows = new DataRow[table.Rows.Count];
            table.Rows.CopyTo(rows, 0);
            return rows;
        }
    }
}
