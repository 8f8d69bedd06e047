/*
 * Renders a fixed-width text table as one string. DrawTable stacks an optional centred title, a
 * dashed rule, a header, one line per row and a closing rule. Every column takes Width + 1
 * characters on each line, so the rules, header and cells line up. Text at or beyond Width is cut
 * to Width - 1 characters. Each Column's Index picks which cell of a Row it shows.
 */
using System;
using System.Collections.Generic;

namespace ECManager
{
    public class PrintTable
    {

		/// <summary>
		/// Describes one column: its header text, its width, and which cell of each row it shows.
		/// </summary>
		public struct Column {
			private string _Text;
			public string Text {
				get { return _Text; }
				set { _Text = value; }
			}
			private int _Width;
			public int Width {
				get { return _Width; }
				set { _Width = value; }
			}
			private int _Index;
			public int Index {
				get { return _Index; }
				set { _Index = value; }
			}
		}

		public struct Row {
			private List<string> _Cells;
			public List<string> Cells {
				get { return _Cells ;}
				set { _Cells = value; }
			}
			private int _Index;
			public int Index {
				get { return _Index; }
				set { _Index = value; }
			}
		}

		/// <summary>
		/// Columns and Rows must both be assigned before DrawTable is called.
		/// </summary>
		public struct Table {
			private string _Name;
			public string Name {
				get { return _Name; }
				set { _Name = value; }
			}
			private List<Column> _Columns;
			public List<Column> Columns {
				get { return _Columns; }
				set { _Columns = value; }
			}
			private List<Row> _Rows;
			public List<Row> Rows {
				get { return _Rows; }
				set { _Rows = value; }
			}

			public string DrawTable(string title = null, bool showHeader = true) {
				string result = "";

				if (!string.IsNullOrEmpty(title)) {
					result = result + DrawRowLine('-');
					int hlen = result.Length;
					// hlen includes the newline. Columns of width 9 and 5 give hlen 17, so the
					// title "Stock" is preceded by 8 - 2 = 6 spaces.
					result = result + DrawChar(' ', hlen / 2 - title.Length / 2) + title + "\n";
				}
				if (showHeader) {
					result = result + DrawRowLine('-');
					result = result + DrawHeader();
					result = result + DrawRowLine('-');
				}

				foreach (Row row in Rows) {
					result = result + DrawRow(row);
				}
				result = result + DrawRowLine('-');

				return result;
			}

			private string DrawHeader() {
				string result = "";

				foreach (Column col in Columns) {
					string text = "";
					// For example, with Width 5 the header "Quantity" becomes "Quan" followed by 2
					// spaces, which fills 6 characters.
					if (col.Text.Length >= col.Width) {
						text = col.Text.Substring(0, col.Width - 1);
					} else {
						text = col.Text;
					}
					int spaces = col.Width - text.Length + 1;
					result = result + text + DrawChar(' ', spaces);
				}

				return result + "\n";
			}

			private string DrawRow(Row row) {
				string result = "";

				foreach (Column col in Columns) {
					result = result + DrawCell(col, row);
				}
				return result + "\n";
			}

			private string DrawCell(Column col, Row row) {
				// Columns may be listed in any order, because the cell comes from Index and not
				// from the column's position.
				string text = row.Cells[col.Index];
				if (text.Length >= col.Width) {
					text = text.Substring(0, col.Width - 1);
				}
				int spaces = col.Width - text.Length;
				return text + DrawChar(' ', spaces + 1);
			}

			private string DrawRowLine(char chr) {
				string result = "";

				foreach (Column col in Columns) {
					result = result + DrawChar(chr, col.Width + 1);
				}

				return result + "\n";
			}

			/// <summary>
			/// A Count of zero or less returns an empty string.
			/// </summary>
			private string DrawChar(char Chr, int Count) {
				string result = "";
				for (int i = 0; i < Count; i++) result = result + Chr;
				return result;
			}

		}
    }
}
