/*
 * Lists the mails and work-hour records tied to a task in a SQLite database, and lets the user
 * re-file, delete or open those records. DataGridReceivMailList and DataGridManHourList clear
 * their grids, fill bound DataTables from queries filtered by task number and login ID, and then
 * set column headers and summary labels. The click handlers check the key_login_Level flags, open
 * a detail or entry form, and reload the grid afterwards. Most handlers use textBox1 as the
 * current task number: an empty box means no task is chosen, and they skip the reload or pass 0.
 * Each database operation opens its own connection on db_file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Net.Mail;
using System.Data.SQLite;
using Microsoft.Win32;
using S22.Imap;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms.DataVisualization.Charting;


namespace L_Note
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Rebuilds the received-mail grid and returns false if any step inside the try throws; the
		/// error is only written to the console. An intKey of 0 means no task filter, unless
		/// checkBoxUNDISPOSED is ticked, which restricts rows to B04_NO = 0. For example, ticked
		/// with intKey 5 adds "B04_NO = 0 OR B04_NO = 5", and unticked with intKey 5 adds "B04_NO =
		/// 5".
		/// </summary>
		private bool DataGridReceivMailList(long intKey)
		{
			int NewRmailCount = 0;

			try
			{
				using (var conn = new SQLiteConnection("Data Source=" + db_file))
				{
					conn.Open();
					using (var cmd = conn.CreateCommand())
					{
						// Rows are removed from the last index down so the indexes still to be
						// visited stay valid as the collection shrinks.
						for (int i = dataGridViewReceivMail.Rows.Count - 1; i >= 0; i--)
						{
							dataGridViewReceivMail.Rows.RemoveAt(i);
						}
						dataGridViewReceivMail.ClearSelection();

						string orderby;
						orderby = " ORDER by B04_NO desc, B04_ISSU_RESV_F asc, B04_ISSU_RESV_DATE desc";
						// The column order in this SELECT matters: the header loop below addresses
						// columns by position, and index 6 (B04_NO) is what the row colouring and
						// the click handler read.
						cmd.CommandText = "SELECT B04_ISSU_RESV_F,B04_ISSU_RESV_DATE,B04_TITLE,B04_ID,B04_TO,B04_CC, B04_NO, B04_CONTENT,B04_ATTACH,B04_CTIMESTAMP,B04_CID FROM t_mail WHERE B04_ISSU_RESV_F = 1 ";
						if (checkBoxUNDISPOSED.Checked)
						{
							if (intKey != 0)
							{
								cmd.CommandText += " AND  (B04_NO = 0 OR B04_NO = "+ intKey +")";
							}
							else
							{
								cmd.CommandText += " AND  B04_NO = 0";
							}
						}
						else
						{
							if (intKey != 0)
							{
								cmd.CommandText = cmd.CommandText + " AND B04_NO = " + intKey;
							}
						}
						// With Level2 set, the filter also includes mails of any task where the
						// login appears as a participant in t_participant.
						if (key_login_Level2 == 1)
						{
							cmd.CommandText = cmd.CommandText + " AND (B04_CID = @LOGIN_ID OR B04_UID = @LOGIN_ID OR B04_NO in (select B03_NO from t_participant where B03_ID = " +
							                  "@LOGIN_ID))" + orderby + ";";
						}
						else
						{
							cmd.CommandText = cmd.CommandText + " AND (B04_CID = @LOGIN_ID OR B04_UID = @LOGIN_ID)" + orderby + ";";
						}

						// The adapter builds its own select command from the text, so @LOGIN_ID
						// has to be added to sda.SelectCommand; parameters on cmd would not reach
						// this query.
						using (var sda = new SQLiteDataAdapter(cmd.CommandText, conn))
						{
							sda.SelectCommand.Parameters.AddWithValue("@LOGIN_ID", Key_login_ID);
							// Clearing before Fill keeps earlier results from being merged into
							// the new ones.
							dataTableReceivMail.Clear();
							sda.Fill(dataTableReceivMail);
							// Columns 7 to 10 are hidden rather than left out, because
							// buttonMaileIn_Click reads B04_CONTENT, B04_ATTACH, B04_CTIMESTAMP
							// and B04_CID from the row cells to copy them.
							for (int i = 0; i < 11; ++i)
							{
								DataGridViewColumn column = dataGridViewReceivMail.Columns[i];
								switch (i)
								{
									case 0:
										column.HeaderText = "送受";
										column.Width = 25;
										break;
									case 1:
										column.HeaderText = "送受日時";
										column.Width = 130;
										break;
									case 2:
										column.HeaderText = "件名";
										column.Width = 200;
										break;
									case 3:
										column.HeaderText = "発信者";
										column.Width = 90;
										break;
									case 4:
										column.HeaderText = "宛先";
										column.Width = 120;
										break;
									case 5:
										column.HeaderText = "CC";
										column.Width = 90;
										break;
									case 6:
										column.HeaderText = "タスクNo";
										column.Width = 80;
										break;
									case 7:
										column.HeaderText = "内容";
										column.Width = 80;
										column.Visible = false;
										break;
									case 8:
										column.HeaderText = "添付";
										column.Width = 80;
										column.Visible = false;
										break;
									case 9:
										column.HeaderText = "作成日時";
										column.Width = 80;
										column.Visible = false;
										break;
									case 10:
										column.HeaderText = "作成者ID";
										column.Width = 80;
										column.Visible = false;
										break;
								}
							}
						}
					}
					conn.Close();
				}
			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);
				return false;
			}

			// Colours each row by its task number in cell 6: 0 turns the row light gray and counts
			// it as new, any other number turns it aqua. An empty cell, which is also what a
			// DBNull value gives from ToString, is left uncoloured. A non-numeric value would make
			// long.Parse throw, and this loop is outside the try.
			for (int j = dataGridViewReceivMail.Rows.Count - 1; j >= 0; j--)
			{
				if (dataGridViewReceivMail.Rows[j].Cells[6].Value.ToString() != "")
				{
					if (long.Parse(dataGridViewReceivMail.Rows[j].Cells[6].Value.ToString()) == 0)
					{
						dataGridViewReceivMail.Rows[j].DefaultCellStyle.BackColor = Color.LightGray;
						NewRmailCount++;
					}
					else
					{
						dataGridViewReceivMail.Rows[j].DefaultCellStyle.BackColor = Color.Aqua;
					}
				}
			}

			dataGridViewReceivMail.Refresh();
			dataGridViewReceivMail.ClearSelection();

			// "N0" inserts group separators, so 1234 rows are shown as 1,234.
			labelReceivMailCount.Text = "(表示件数 " + dataGridViewReceivMail.RowCount.ToString("N0") + "件)";
			labelNewRMail.Text =        "(新規受信メール件数 " + NewRmailCount.ToString("N0") + "件)";

			return true;
		}

		/// <summary>
		/// Opens the mail detail dialog modally for the clicked row, but only for users with Level1
		/// = 1. The task number is parsed with Int32.Parse, so a B04_NO outside the Int32 range
		/// throws OverflowException. After the dialog closes, only DataGridMailList is reloaded,
		/// and only when textBox1 holds a task number.
		/// </summary>
		void dataGridViewReceivMail_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// ヘッダー行のクリックは無効
			if (e.RowIndex == -1)
			{
				return;
			}

			if (key_login_Level1 != 1)
			{
				MessageBox.Show("権限がありません", "タスク操作", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			DataGridViewRow dgvr = dataGridViewReceivMail.Rows[e.RowIndex];

			FormMAILDETAILDISP frmMAILDETAILDISP = new FormMAILDETAILDISP();

			frmMAILDETAILDISP.strParam = Key_login_ID;
			frmMAILDETAILDISP.intLogin_Level1 = key_login_Level1;
			// key_login_COMPANY is held as a string and must contain digits for this parse to
			// succeed.
			frmMAILDETAILDISP.intCompany = Int32.Parse(key_login_COMPANY);
			frmMAILDETAILDISP.intNo = Int32.Parse(dataGridViewReceivMail.Rows[e.RowIndex].Cells[6].Value.ToString());
			frmMAILDETAILDISP.strIssu_resv_date = dgvr.Cells["B04_ISSU_RESV_DATE"].Value.ToString();

			frmMAILDETAILDISP.ShowDialog();
			frmMAILDETAILDISP.Dispose();

			if (textBox1.Text.Length != 0)
			{
				DataGridMailList(Int64.Parse(textBox1.Text));
			}
		}


		/// <summary>
		/// Opens FormMAILCONF_RSV without blocking the main form; either Level1 or Level2 set to 1
		/// is enough for access.
		/// </summary>
		void button1_Click(object sender, EventArgs e)
		{
			if ((key_login_Level1 != 1) && (key_login_Level2 != 1))
			{
				MessageBox.Show("権限がありません", "マスタメンテ", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			FormMAILCONF_RSV frmMAILCONF_RSV = new FormMAILCONF_RSV();
			frmMAILCONF_RSV.strParam = Key_login_ID;
			frmMAILCONF_RSV.Show();
		}

		/// <summary>
		/// Re-files each selected mail under the task in textBox1. For each row, it inserts a copy
		/// that carries the new B04_NO and then deletes the row under its old B04_NO and receipt
		/// date. Afterwards it runs MailImap(0) and reloads the grid.
		/// </summary>
		void buttonMaileIn_Click(object sender, EventArgs e)
		{
			try
			{
				if (textBox1.Text.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show("タスクが選択されていません。", "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				if (dataGridViewReceivMail.SelectedRows.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show("タスクに従属するメールの選択が指定されていません。", "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					try
					{
						using (var conn = new SQLiteConnection("Data Source=" + db_file))
						{
							conn.Open();
							using (var cmd = conn.CreateCommand())
							{
								foreach (DataGridViewRow row in dataGridViewReceivMail.SelectedRows)
								{
									// The old task number is read before the insert because the
									// delete that follows has to target the row as it was.
									Int64 wk_B04_NO = Int64.Parse(row.Cells["B04_NO"].Value.ToString());
									string wk_B04_ISSU_RESV_DATE = row.Cells["B04_ISSU_RESV_DATE"].Value.ToString();

									// The single command object is reused for every selected row,
									// so its parameters are cleared and added again on each pass.
									cmd.Parameters.Clear();
									cmd.CommandText = "INSERT INTO t_mail(B04_NO,B04_ISSU_RESV_DATE,B04_ISSU_RESV_F,B04_ID,B04_TO,B04_CC,B04_TITLE,B04_CONTENT,B04_ATTACH,B04_CTIMESTAMP,B04_CID,B04_UTIMESTAMP,B04_UID) VALUES (@B04_NO,@B04_ISSU_RESV_DATE,@B04_ISSU_RESV_F,@B04_ID,@B04_TO,@B04_CC,@B04_TITLE,@B04_CONTENT,@B04_ATTACH,@B04_CTIMESTAMP,@B04_CID,@B04_UTIMESTAMP,@B04_UID)";
									cmd.Parameters.Add("B04_NO", DbType.Int64);
									cmd.Parameters.Add("B04_ISSU_RESV_DATE", DbType.String);
									cmd.Parameters.Add("B04_ISSU_RESV_F", DbType.Int16);
									cmd.Parameters.Add("B04_ID", DbType.String);
									cmd.Parameters.Add("B04_TO", DbType.String);
									cmd.Parameters.Add("B04_CC", DbType.String);
									cmd.Parameters.Add("B04_TITLE", DbType.String);
									cmd.Parameters.Add("B04_CONTENT", DbType.String);
									cmd.Parameters.Add("B04_ATTACH", DbType.String);
									cmd.Parameters.Add("B04_CTIMESTAMP", DbType.String);
									cmd.Parameters.Add("B04_CID", DbType.String);

									cmd.Parameters.Add("B04_UTIMESTAMP", DbType.String);
									cmd.Parameters.Add("B04_UID", DbType.String);

									// The new task number comes from textBox1. A non-numeric value
									// throws FormatException, which the general handler below
									// reports. The receipt date, creator fields and content are
									// copied unchanged, while B04_UTIMESTAMP and B04_UID record
									// the current time and the login.
									cmd.Parameters["B04_NO"].Value = Int64.Parse(textBox1.Text);
									cmd.Parameters["B04_ISSU_RESV_DATE"].Value = wk_B04_ISSU_RESV_DATE;
									cmd.Parameters["B04_ISSU_RESV_F"].Value = 1;
									cmd.Parameters["B04_ID"].Value = row.Cells["B04_ID"].Value.ToString();
									cmd.Parameters["B04_TO"].Value = row.Cells["B04_TO"].Value.ToString();
									cmd.Parameters["B04_CC"].Value = row.Cells["B04_CC"].Value.ToString();
									cmd.Parameters["B04_TITLE"].Value = row.Cells["B04_TITLE"].Value.ToString();
									cmd.Parameters["B04_CONTENT"].Value = row.Cells["B04_CONTENT"].Value.ToString();
									cmd.Parameters["B04_ATTACH"].Value = row.Cells["B04_ATTACH"].Value.ToString();
									cmd.Parameters["B04_CTIMESTAMP"].Value = row.Cells["B04_CTIMESTAMP"].Value.ToString();
									cmd.Parameters["B04_CID"].Value = row.Cells["B04_CID"].Value.ToString();
									cmd.Parameters["B04_UTIMESTAMP"].Value = DateTime.Now.ToLocalTime();
									cmd.Parameters["B04_UID"].Value = Key_login_ID;
									cmd.ExecuteNonQuery();

									// メールテーブルの削除(データの挿入が成功した場合のみ)
									cmd.CommandText = "DELETE FROM t_mail WHERE B04_NO = " + wk_B04_NO + " AND B04_ISSU_RESV_DATE = @B04_ISSU_RESV_DATE; ";
									// The DELETE reuses the @B04_ISSU_RESV_DATE value still bound
									// from the insert. If the insert throws, execution jumps to
									// the handlers, so the old row is deleted only after the copy
									// was written.
									cmd.ExecuteNonQuery();
								}
							}
						}
					}
					catch (SQLiteException e1)
					{
						// Constraint errors show a message and fall through to the refresh at the
						// end. IoErr and NotFound show a message and return without refreshing.
						// Any other code is rethrown: the sibling catch for Exception does not see
						// it, so the outer catch reports it as a system error.
						switch ((SQLiteErrorCode) e1.ErrorCode)
						{
							case SQLiteErrorCode.IoErr:
								System.Windows.Forms.MessageBox.Show("I/O エラー。 " + e1.ResultCode, "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								return;
							case SQLiteErrorCode.NotFound:
								System.Windows.Forms.MessageBox.Show("NOT FOUND エラー。 " + e1.ResultCode, "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								return;
							case SQLiteErrorCode.Constraint:
								System.Windows.Forms.MessageBox.Show("このメールは既に従属されています。 ", "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								break;
							default:
								throw;
						}
					}
					catch (Exception e2)
					{
						System.Windows.Forms.MessageBox.Show("メールテーブル挿入・削除 エラー" + e2.Message, "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception e3)
			{
				System.Windows.Forms.MessageBox.Show("システムエラー " + e3.Message, "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

			// textBox1 is not empty here, because the empty case returned before any work was
			// done.
			MailImap(0);
			DataGridReceivMailList(Int64.Parse(textBox1.Text));
		}

		/// <summary>
		/// Deletes each selected mail after a confirmation per row. Choosing Cancel on any row
		/// returns at once, which stops the loop and skips the grid reload; rows already deleted
		/// stay deleted.
		/// </summary>
		void buttonRSVDEL_Click(object sender, EventArgs e)
		{
			try
			{
				using (var conn = new SQLiteConnection("Data Source=" + db_file))
				{
					conn.Open();
					using (var cmd = conn.CreateCommand())
					{
						foreach (DataGridViewRow row in dataGridViewReceivMail.SelectedRows)
						{
							Int64 wk_B04_NO = Int64.Parse(row.Cells["B04_NO"].Value.ToString());
							string wk_B04_ISSU_RESV_DATE = row.Cells["B04_ISSU_RESV_DATE"].Value.ToString();

							if (MessageBox.Show("左記メール（受信日" + wk_B04_ISSU_RESV_DATE + "）を削除します？", "受信メール", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
							{
								return;
							}

							cmd.Parameters.Clear();
							// Parameters are rebuilt for each row, so every DELETE binds only that
							// row's receipt date.
							cmd.Parameters.AddWithValue("@B04_ISSU_RESV_DATE", wk_B04_ISSU_RESV_DATE);
							cmd.CommandText = "DELETE FROM t_mail WHERE B04_NO = " + wk_B04_NO + " AND B04_ISSU_RESV_DATE = @B04_ISSU_RESV_DATE; ";
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
			catch (Exception e3)
			{
				System.Windows.Forms.MessageBox.Show("メールテーブ削除 エラー" + e3.Message, "受信メール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			// Reloads with the current task, or with 0 to show mails without a task filter.
			if (textBox1.Text.Length != 0)
			{
				DataGridReceivMailList(Int64.Parse(textBox1.Text));
			}
			else
			{
				DataGridReceivMailList(0);
			}
		}

		/// <summary>
		/// Rebuilds the work-hour grid for task intKey and then sets the planned total, the actual
		/// total and their difference. Returns false if any step inside the try throws; the error
		/// is only written to the console.
		/// </summary>
		private bool DataGridManHourList(long intKey)
		{
			int i;
			Int64 wk_S_MAN_HOUR = 0;
			Int64 wk_A_MAN_HOUR = 0;

			try
			{
				using (var conn = new SQLiteConnection("Data Source=" + db_file))
				{
					conn.Open();
					using (var cmd = conn.CreateCommand())
					{
						for (i = dataGridViewManHour.Rows.Count - 1; i >= 0; i--)
						{
							dataGridViewManHour.Rows.RemoveAt(i);
						}

						dataTableManHour.Clear();
						dataGridViewManHour.Refresh();


						string orderby;
						orderby = " ORDER by B05_DATE desc";
						// SUBSTR keeps the first 10 characters of B05_DATE, and the '～'
						// concatenations put each start and end pair in one column. The header
						// loop depends on these positions.
						cmd.CommandText = "select SUBSTR(B05_DATE,1,10),B05_S_MAN_HOUR,B05_START_WORK || '～' || B05_END_WORK,B05_START_WORKING || '～' || B05_END_WORKING,B05_A_MAN_HOUR,B05_JOB,B05_COMMENT,B05_NO,B05_ID,A04_NAME from t_man_hour LEFT OUTER JOIN m_user on A04_ID = B05_ID WHERE B05_NO = " + intKey;

						// With Level6 set, records of every participant of the task are included,
						// not only the login's own.
						if (key_login_Level6 == 1)
						{
							cmd.CommandText = cmd.CommandText + " AND (B05_ID = @LOGIN_ID OR B05_ID in (select B03_ID from t_participant where B03_NO = " +        intKey + "))";
						}
						else
						{
							cmd.CommandText = cmd.CommandText + " AND B05_ID = @LOGIN_ID";
						}

						cmd.CommandText = cmd.CommandText + orderby + ";";

						using (var sda = new SQLiteDataAdapter(cmd.CommandText, conn))
						{
							sda.SelectCommand.Parameters.AddWithValue("@LOGIN_ID", Key_login_ID);
							sda.Fill(dataTableManHour);

							for (i = 0; i < 10; ++i)
							{
								DataGridViewColumn column = dataGridViewManHour.Columns[i];
								switch (i)
								{
									case 0:
										column.HeaderText = "年月日";
										column.Width = 85;
										column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
										break;
									case 1:
										column.HeaderText = "予定工数";
										column.Width = 70;
										column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
										column.Visible = false;
										break;
									case 2:
										column.HeaderText = "就業時間";
										column.Width = 140;
										column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
										break;
									case 3:
										column.HeaderText = "就労時間";
										column.Width = 140;
										column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
										break;
									case 4:
										column.HeaderText = "実工数";
										column.Width = 80;
										column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
										break;
									case 5:
										column.HeaderText = "作業内容";
										column.Width = 200;
										break;
									case 6:
										column.HeaderText = "コメント";
										column.Width = 200;
										break;
									case 7:
										column.HeaderText = "タスクNo";
										column.Width = 40;
										column.Visible = false;
										break;
									case 8:
										column.HeaderText = "ユーザーID";
										column.Width = 40;
										column.Visible = false;
										break;
									case 9:
										column.HeaderText = "ユーザー名";
										column.Width = 100;
										break;
								}
							}
						}

						// Actual minutes are summed over all rows, while the planned value is
						// overwritten on each row, so it ends as the last row's value. For
						// example, rows with actual 30 and 45 give 75. A DBNull in either column
						// makes the cast throw, and the method returns false.
						foreach (DataRow dtRow in dataTableManHour.Rows)
						{
							wk_S_MAN_HOUR = (Int64) dtRow["B05_S_MAN_HOUR"];
							wk_A_MAN_HOUR = wk_A_MAN_HOUR + (Int64) dtRow["B05_A_MAN_HOUR"];
						}

						cmd.CommandText = "SELECT B03_S_MAN_HOUR FROM t_participant " +
						                  "  WHERE B03_NO = " + intKey + " AND B03_ID = @LOGIN_ID;";
						// This query runs through cmd itself, so here the parameter goes on cmd,
						// unlike the adapter query above.
						cmd.Parameters.AddWithValue("@LOGIN_ID", Key_login_ID);

						using (var DtReader = cmd.ExecuteReader())
						{
							while (DtReader.Read())
							{
								// A participant row replaces the planned total taken from the grid
								// rows, and an empty value becomes 0. With several matching rows
								// the last one wins; with none, the value from the loop is kept.
								if (DtReader["B03_S_MAN_HOUR"].ToString().Length != 0)
								{
									wk_S_MAN_HOUR = Int64.Parse(DtReader["B03_S_MAN_HOUR"].ToString());
								}
								else
								{
									wk_S_MAN_HOUR = 0;
								}
							}
						}
					}
					conn.Close();
				}
			}
			catch (Exception err)
			{
				Console.WriteLine(err.Message);
				return false;
			}

			dataGridViewManHour.ClearSelection();

			// The difference is actual minus planned. For example, 75 actual against 60 planned
			// shows 15, and it turns negative when fewer minutes were worked than planned.
			label1SMANHOUR.Text  = "予定工数計 " + wk_S_MAN_HOUR.ToString("#,0") + "分";
			label1AMANHOUR.Text  = "実工数計　 " + wk_A_MAN_HOUR.ToString("#,0") + "分";
			label1sa.Text = "差　" + (wk_A_MAN_HOUR - wk_S_MAN_HOUR).ToString("#,0") + "分";
			labelMANHOUR.Text = "(表示件数 " + dataGridViewManHour.RowCount.ToString("N0") + "件)";

			return true;
		}

		/// <summary>
		/// Opens the work-hour form modally for the clicked record, but only for users with Level5
		/// = 1. It passes intStatus 1 when the status combo is at index 4 or when the record
		/// belongs to another user, and 0 otherwise. Afterwards it reloads the list when a task
		/// number is set.
		/// </summary>
		void dataGridViewManHour_CellContentClick(object sender,DataGridViewCellEventArgs e)
		{
			// ヘッダー行のクリックは無効
			if (e.RowIndex == -1)
			{
				return;
			}

			if (key_login_Level5 != 1)
			{
				MessageBox.Show("権限がありません", "作業実績詳細編集", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			DataGridViewRow dgvr = dataGridViewManHour.Rows[e.RowIndex];

			FormMANHOUR frmMANHOUR = new FormMANHOUR();

			frmMANHOUR.strParam = Key_login_ID;
			frmMANHOUR.userID = (string) dataGridViewManHour.Rows[e.RowIndex].Cells[8].Value;
			frmMANHOUR.intCompany = Int32.Parse(key_login_COMPANY);
			frmMANHOUR.intNo = Int32.Parse(dataGridViewManHour.Rows[e.RowIndex].Cells[7].Value.ToString());
			frmMANHOUR.strIssu_resv_date = dataGridViewManHour.Rows[e.RowIndex].Cells[0].Value.ToString();

			if ((comboBoxSTATUS.SelectedIndex == 4) || ((string) dataGridViewManHour.Rows[e.RowIndex].Cells[8].Value != Key_login_ID))
			{
				frmMANHOUR.intStatus = 1;
			}
			else
			{
				frmMANHOUR.intStatus = 0;
			}

			frmMANHOUR.ShowDialog();
			frmMANHOUR.Dispose();

			if (textBox1.Text.Length != 0)
			{
				DataGridManHourList(Int64.Parse(textBox1.Text));
			}
		}

		/// <summary>
		/// The checks run in order: status index 4, then no task chosen, then no Level5 rights.
		/// Only the first one that fails shows its message.
		/// </summary>
		void buttonMHAdd_Click(object sender, EventArgs e)
		{
			if (comboBoxSTATUS.SelectedIndex == 4)
			{
				MessageBox.Show("作業状況が完了になっています。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (textBox1.Text.Length == 0)
			{
				MessageBox.Show("作業工数実績登録を行う為のタスクが指定されておりません。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (key_login_Level5 != 1)
			{
				MessageBox.Show("権限がありません", "タスク操作", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			FormMANHOUR frmMANHOUR = new FormMANHOUR();

			frmMANHOUR.strParam = Key_login_ID;
			frmMANHOUR.userID = Key_login_ID;
			frmMANHOUR.intCompany = Int32.Parse(key_login_COMPANY);
			frmMANHOUR.intNo = Int32.Parse(textBox1.Text);
			// Hours and minutes are each padded to two digits and joined before parsing. For
			// example, 9 and 5 become "0905", which parses to 905.
			frmMANHOUR.intStartTime = Int32.Parse(numericUpDownSTIME_HH.Value.ToString("00") + numericUpDownSTIME_MM.Value.ToString("00"));
			frmMANHOUR.intEndTime = Int32.Parse(numericUpDownETIME_HH.Value.ToString("00") + numericUpDownETIME_MM.Value.ToString("00"));

			frmMANHOUR.ShowDialog();
			frmMANHOUR.Dispose();

			if (textBox1.Text.Length != 0)
			{
				DataGridManHourList(Int64.Parse(textBox1.Text));
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's components container is disposed here; the base class then
			// releases the form's own resources.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
