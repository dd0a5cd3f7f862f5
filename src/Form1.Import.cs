using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using BrightIdeasSoftware;
using Exchange_Outlook_Migration_Tool.Office365_API;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Management;
using System.Media;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace OutlookBatchMigration
{
	public partial class Form1 : Form
	{
		private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
		{
			string SourceOSTPath = "";
			string JOBNAME = textBox1.Text;
			string mailbox = "";
			// This method runs as a DoWork handler, so UI controls must be touched through Invoke
			// when called from the worker thread.
			if (button2.InvokeRequired)
			{
				button2.Invoke(new MethodInvoker(delegate
				{
					button11.Enabled = false;
					groupBox2.Enabled = false;
					panel6.Enabled = false;
					button11.Text = "Importing";
					button10.Enabled = true;
					fastObjectListView1.Enabled = true;
					fastObjectListView1.ClearObjects();
					errormessage = "";
				}));
			}
			else
			{
				button11.Enabled = false;
				groupBox2.Enabled = false;
				panel6.Enabled = false;
				button11.Text = "Importing";
				button10.Enabled = true;
				fastObjectListView1.Enabled = true;
				fastObjectListView1.ClearObjects();
				errormessage = "";
			}
			// A new JOB row is added only when no unfinished row with this name exists. Rerunning
			// an unfinished job therefore reuses its row rather than duplicating it.
			if (sqlRecordCount(sqlite_conn, "select * from JOB where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and JOBSTATUS !='COMPLETED'") == 0)
			{
				try
				{
					SQLiteCommand sQLiteCommand = sqlite_conn.CreateCommand();
					sQLiteCommand.CommandText = "insert into JOB('JOBNAME','JOBDATE','JOBSTATUS','LOGINUSERNAME') values(@jobName,@jobDate,'PENDING',@userName)";
					sQLiteCommand.Parameters.AddWithValue("@jobName", JOBNAME);
					sQLiteCommand.Parameters.AddWithValue("@jobDate", DateTime.Now.ToString());
					sQLiteCommand.Parameters.AddWithValue("@userName", username ?? "");
					sQLiteCommand.ExecuteNonQuery();
				}
				catch
				{
				}
			}
			checked
			{
				foreach (sourceFileList sourceFileListDatum in sourceFileListData)
				{
					try
					{
						// The path itself is the PSTFILE and PSTPATH key in every table, here and
						// in the upload loop below.
						string filePath = sourceFileListDatum.FilePath;
						// The existing unfinished mapping is updated with only the mailbox. The
						// filter and date settings stored on the first insert are kept.
						if (sqlRecordCount(sqlite_conn, "select * from MAPPINGTABLE where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTFILE='" + EscapeSqlLiteral(filePath) + "' and STATUS !='COMPLETED'") == 0)
						{
							SQLiteCommand sQLiteCommand2 = sqlite_conn.CreateCommand();
							sQLiteCommand2.CommandText = "insert into MAPPINGTABLE('JOBNAME','PSTFILE','MAILBOXNAME','STATUS','skipempty','applyfilter','datefilter','startdate','enddate') values(@jobName,@pstFile,@mailbox,@status,@skipEmpty,@applyFilter,@dateFilter,@startDate,@endDate)";
							sQLiteCommand2.Parameters.AddWithValue("@jobName", JOBNAME);
							sQLiteCommand2.Parameters.AddWithValue("@pstFile", filePath);
							sQLiteCommand2.Parameters.AddWithValue("@mailbox", sourceFileListDatum.Mailbox ?? "");
							sQLiteCommand2.Parameters.AddWithValue("@status", sourceFileListDatum.Status ?? "");
							sQLiteCommand2.Parameters.AddWithValue("@skipEmpty", sourceFileListDatum.skipempty.ToString());
							sQLiteCommand2.Parameters.AddWithValue("@applyFilter", sourceFileListDatum.applyfilter.ToString());
							sQLiteCommand2.Parameters.AddWithValue("@dateFilter", sourceFileListDatum.datefilter.ToString());
							sQLiteCommand2.Parameters.AddWithValue("@startDate", sourceFileListDatum.clsDateFiler?.startdate.ToString() ?? "");
							sQLiteCommand2.Parameters.AddWithValue("@endDate", sourceFileListDatum.clsDateFiler?.enddate.ToString() ?? "");
							sQLiteCommand2.ExecuteNonQuery();
						}
						else
						{
							SQLiteCommand sQLiteCommand3 = sqlite_conn.CreateCommand();
							sQLiteCommand3.CommandText = "update MAPPINGTABLE set MAILBOXNAME=@mailbox where JOBNAME=@jobName and PSTFILE=@pstFile and STATUS !='COMPLETED'";
							sQLiteCommand3.Parameters.AddWithValue("@mailbox", sourceFileListDatum.Mailbox ?? "");
							sQLiteCommand3.Parameters.AddWithValue("@jobName", JOBNAME);
							sQLiteCommand3.Parameters.AddWithValue("@pstFile", filePath);
							sQLiteCommand3.ExecuteNonQuery();
						}
						FolderList = sourceFileListDatum.Folder;
						foreach (clsFolderList folder in FolderList)
						{
							// A folder row is inserted once per job, file and path. Later runs
							// only refresh folderFilter, so STATUS and ItemCount keep their
							// recorded values.
							if (sqlRecordCount(sqlite_conn, "select * from FOLDERLIST where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTFILE='" + EscapeSqlLiteral(filePath) + "'and FOLDERPATH='" + EscapeSqlLiteral(folder.folderPath) + "'") == 0)
							{
								SQLiteCommand sQLiteCommand4 = sqlite_conn.CreateCommand();
								sQLiteCommand4.CommandText = "insert into FOLDERLIST('JOBNAME','PSTFILE','FOLDERPATH','STATUS','ItemCount','folderFilter') values(@jobName,@pstFile,@folderPath,'PENDING',@itemCount,@folderFilter)";
								sQLiteCommand4.Parameters.AddWithValue("@jobName", JOBNAME);
								sQLiteCommand4.Parameters.AddWithValue("@pstFile", filePath);
								sQLiteCommand4.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
								sQLiteCommand4.Parameters.AddWithValue("@itemCount", folder.itemCount.ToString());
								sQLiteCommand4.Parameters.AddWithValue("@folderFilter", folder.folderFilter.ToString());
								sQLiteCommand4.ExecuteNonQuery();
							}
							else
							{
								SQLiteCommand sQLiteCommand5 = sqlite_conn.CreateCommand();
								sQLiteCommand5.CommandText = "update FOLDERLIST set folderFilter=@folderFilter where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH=@folderPath and STATUS !='COMPLETED'";
								sQLiteCommand5.Parameters.AddWithValue("@folderFilter", folder.folderFilter.ToString());
								sQLiteCommand5.Parameters.AddWithValue("@jobName", JOBNAME);
								sQLiteCommand5.Parameters.AddWithValue("@pstFile", filePath);
								sQLiteCommand5.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
								sQLiteCommand5.ExecuteNonQuery();
							}
						}
					}
					catch
					{
					}
				}
				try
				{
					// Server mailboxes are recorded per job, at most once each. Insert failures
					// for one mailbox do not stop the others.
					foreach (string mailBox in MailBoxList)
					{
						if (sqlRecordCount(sqlite_conn, "select * from SERVERMAILBOXLIST where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and MAILBOX =='" + EscapeSqlLiteral(mailBox) + "'") == 0)
						{
							try
							{
								SQLiteCommand sQLiteCommand6 = sqlite_conn.CreateCommand();
								sQLiteCommand6.CommandText = "insert into SERVERMAILBOXLIST('JOBNAME','MAILBOX') values(@jobName,@mailbox)";
								sQLiteCommand6.Parameters.AddWithValue("@jobName", JOBNAME);
								sQLiteCommand6.Parameters.AddWithValue("@mailbox", mailBox ?? "");
								sQLiteCommand6.ExecuteNonQuery();
							}
							catch
							{
							}
						}
					}
				}
				catch
				{
				}
				foreach (sourceFileList sourceFL in sourceFileListData)
				{
					string filePath2 = sourceFL.FilePath;
					currentmailbox = sourceFL.Mailbox;
					_access_paramiter.currentmailbox = currentmailbox;
					// A new O365_Lib is built per file because each file can target a different
					// mailbox.
					o365_Lib = new O365_Lib(exservices, _access_paramiter, currentmailbox);
					process_running = true;
					if (abort_process)
					{
						break;
					}
					// Files already COMPLETED from an earlier run are skipped, which lets an
					// interrupted job resume.
					if (!(sourceFL.Status != "COMPLETED"))
					{
						continue;
					}
					SourceOSTPath = sourceFL.FilePath;
					DestinationStoreName = sourceFL.FileName;
					// PROCESSING is written before the file is opened. A crash or an abort leaves
					// this value in MAPPINGTABLE, and that is not COMPLETED, so the file is retried.
					sourceFL.Status = "PROCESSING";
					List<SavingTaskLog> savedLog = new List<SavingTaskLog>();
					mailbox = sourceFL.Mailbox;
					try
					{
						SQLiteCommand sQLiteCommand7 = sqlite_conn.CreateCommand();
						sQLiteCommand7.CommandText = "update MAPPINGTABLE set STATUS=@status where JOBNAME=@jobName and PSTFILE=@pstFile";
						sQLiteCommand7.Parameters.AddWithValue("@status", sourceFL.Status);
						sQLiteCommand7.Parameters.AddWithValue("@jobName", JOBNAME);
						sQLiteCommand7.Parameters.AddWithValue("@pstFile", filePath2);
						sQLiteCommand7.ExecuteNonQuery();
					}
					catch (Exception)
					{
					}
					if (File.Exists(SourceOSTPath))
					{
						try
						{
							if (button2.InvokeRequired)
							{
								button2.Invoke(new MethodInvoker(delegate
								{
									button11.Enabled = false;
									groupBox2.Enabled = false;
									panel6.Enabled = false;
									button11.Text = "Importing";
									button10.Enabled = true;
									label19.Text = SourceOSTPath;
									fastObjectListView1.Enabled = true;
									fastObjectListView1.ClearObjects();
									objectListView1.RefreshObject(sourceFL);
									errormessage = "";
								}));
							}
							else
							{
								button11.Enabled = false;
								groupBox2.Enabled = false;
								label19.Text = SourceOSTPath;
								panel6.Enabled = false;
								button11.Text = "Importing";
								button10.Enabled = true;
								fastObjectListView1.Enabled = true;
								fastObjectListView1.ClearObjects();
								errormessage = "";
								objectListView1.RefreshObject(sourceFL);
							}
							// The storage is also assigned to the personalStorage field because
							// RootFolderData and the loop below read it through that field. The
							// using block disposes it at the end of each file.
							using (PersonalStorage personalStorage2 = (personalStorage = PersonalStorage.FromFile(SourceOSTPath)))
							{
								if (abort_process)
								{
									// This break leaves the loop over source files, not just this
									// block. The JOB row is still marked COMPLETED below.
									break;
								}
								// Without a filter, every folder is read fresh from the file. With
								// a filter, the user's saved selection is kept, and only its
								// folderInfo is matched by path against the fresh read. The
								// selection needs this because it carries no live EntryId.
								if (!sourceFL.applyfilter)
								{
									FolderList = new List<clsFolderList>();
									RootFolderData(personalStorage);
								}
								else
								{
									FolderList = new List<clsFolderList>();
									List<clsFolderList> list = new List<clsFolderList>();
									try
									{
										RootFolderData(personalStorage);
										list = FolderList;
										FolderList = new List<clsFolderList>();
										FolderList = sourceFL.Folder;
										foreach (clsFolderList item in FolderList)
										{
											try
											{
												item.folderInfo = GetFolderInfo(list, item.folderPath);
											}
											catch
											{
											}
										}
									}
									catch
									{
									}
								}
								foreach (clsFolderList item2 in FolderList)
								{
									try
									{
										if (abort_process)
										{
											break;
										}
										if (item2.folderFilter)
										{
											// Once any step has set errormessage, every later
											// selected folder in this file is skipped. The file's
											// MAPPINGTABLE row then gets the error text instead of
											// COMPLETED.
											if (!string.IsNullOrEmpty(errormessage))
											{
												continue;
											}
											SavingTaskLog savingTaskLog = new SavingTaskLog();
											savingTaskLog.FilePath = SourceOSTPath;
											try
											{
												bool flag = false;
												// This relies on the itemCount stored when the
												// folder list was built, not on the live count.
												// Marking the row folderFilter='False' and 'SKIPED'
												// keeps it from being picked on a rerun.
												if (sourceFL.skipempty && item2.itemCount == 0)
												{
													try
													{
														SQLiteCommand sQLiteCommand8 = sqlite_conn.CreateCommand();
														sQLiteCommand8.CommandText = "update FOLDERLIST set folderFilter='False',STATUS='SKIPED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
														sQLiteCommand8.Parameters.AddWithValue("@jobName", JOBNAME);
														sQLiteCommand8.Parameters.AddWithValue("@pstFile", filePath2);
														sQLiteCommand8.Parameters.AddWithValue("@folderPath", item2.folderPath ?? "");
														sQLiteCommand8.ExecuteNonQuery();
													}
													catch
													{
													}
													flag = true;
												}
												if (flag)
												{
													continue;
												}
												// If a selected path was not found in the file,
												// folderInfo stays unset. This line then throws, and
												// the catch below moves on to the next folder.
												FolderInfo folderById = personalStorage.GetFolderById(item2.folderInfo.EntryId);
												string text = item2.folderPath;
												if (string.IsNullOrEmpty(text))
												{
													continue;
												}
												try
												{
													string cmdText = "select * from SAVELOG where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTPATH =='" + EscapeSqlLiteral(filePath2) + "' and FOLDERPATH =='" + EscapeSqlLiteral(text) + "'";
													// A SAVELOG row is created only once per job, file
													// and folder. On reruns the existing row's counts
													// and status are overwritten.
													if (sqlRecordCount(sqlite_conn, cmdText) == 0)
													{
														SQLiteCommand sQLiteCommand9 = sqlite_conn.CreateCommand();
														sQLiteCommand9.CommandText = "insert into SAVELOG('JOBNAME','PSTPATH','FOLDERPATH','Status','MAILBOXNAME') values(@jobName,@pstFile,@folderPath,'IMPORTING',@mailbox)";
														sQLiteCommand9.Parameters.AddWithValue("@jobName", JOBNAME);
														sQLiteCommand9.Parameters.AddWithValue("@pstFile", filePath2);
														sQLiteCommand9.Parameters.AddWithValue("@folderPath", text);
														sQLiteCommand9.Parameters.AddWithValue("@mailbox", mailbox ?? "");
														sQLiteCommand9.ExecuteNonQuery();
													}
												}
												catch (Exception)
												{
												}
												int attempt = 0;
												// This makes up to 6 lookups of the server folder,
												// with 5 waits of about 10 seconds. The timeout is
												// raised to 800000 ms before each retry. If
												// EWS_CurrentFolder is still null afterwards, the
												// folder gets no SAVELOG status change or COMPLETED
												// mark, and it stays PENDING for a later run.
												while (true)
												{
													// When exservices is null, EWS_CurrentFolder is
													// never set here, so the loop runs the full 5
													// retries with the earlier value.
													if (exservices != null)
													{
														o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(text, folderById.ContainerClass);
													}
													if ((o365_Lib.EWS_CurrentFolder != null) || attempt >= 5)
													{
														break;
													}
													attempt++;
													if (exservices != null)
													{
														exservices.Timeout = 800000;
													}
													ReportingMessage("Please wait - Creating Folders", 0);
													Thread.Sleep(9999);
												}
												if (!string.IsNullOrEmpty(errormessage))
												{
													sourceFL.Status = errormessage;
												}
												if (o365_Lib.EWS_CurrentFolder != null)
												{
													savingTaskLog.FolderPath = text;
													try
													{
														if (prstatus.InvokeRequired)
														{
															prstatus.Invoke(new MethodInvoker(delegate
															{
																prstatus.Text = "Loading Message";
																savingTaskLog.Status = "Loading";
																progressBar1.Style = ProgressBarStyle.Continuous;
																fastObjectListView1.AddObject(savingTaskLog);
																fastObjectListView1.SelectedObject = savingTaskLog;
																fastObjectListView1.Items[fastObjectListView1.Items.Count - 1].EnsureVisible();
																try
																{
																	SQLiteCommand sQLiteCommand12 = sqlite_conn.CreateCommand();
																	sQLiteCommand12.CommandText = "update SAVELOG set STATUS=@status where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																	sQLiteCommand12.Parameters.AddWithValue("@status", savingTaskLog.Status);
																	sQLiteCommand12.Parameters.AddWithValue("@jobName", JOBNAME);
																	sQLiteCommand12.Parameters.AddWithValue("@pstFile", filePath2);
																	sQLiteCommand12.Parameters.AddWithValue("@folderPath", text);
																	sQLiteCommand12.ExecuteNonQuery();
																}
																catch (Exception)
																{
																}
															}));
														}
														else
														{
															prstatus.Text = "Loading Message";
															savingTaskLog.Status = "Loading";
															progressBar1.Style = ProgressBarStyle.Continuous;
															fastObjectListView1.AddObject(savingTaskLog);
															fastObjectListView1.SelectedObject = savingTaskLog;
															fastObjectListView1.Items[fastObjectListView1.Items.Count - 1].EnsureVisible();
															try
															{
																SQLiteCommand sQLiteCommand13 = sqlite_conn.CreateCommand();
																sQLiteCommand13.CommandText = "update SAVELOG set STATUS=@status where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand13.Parameters.AddWithValue("@status", savingTaskLog.Status);
																sQLiteCommand13.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand13.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand13.Parameters.AddWithValue("@folderPath", text);
																sQLiteCommand13.ExecuteNonQuery();
															}
															catch (Exception)
															{
															}
														}
														MessageInfoCollection contents = folderById.GetContents();
														if (prstatus.InvokeRequired)
														{
															prstatus.Invoke(new MethodInvoker(delegate
															{
																progressBar1.Style = ProgressBarStyle.Continuous;
																// The maximum is Count + 1 so that the progress
																// value i, which reaches Count, never exceeds it.
																// For example, 40 messages give a maximum of 41 and
																// a final value of 40.
																progressBar1.Maximum = contents.Count + 1;
																prstatus.Text = "Loading Message";
																try
																{
																	SQLiteCommand sQLiteCommand10 = sqlite_conn.CreateCommand();
																	sQLiteCommand10.CommandText = "update SAVELOG set TotalCount=@totalCount where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																	sQLiteCommand10.Parameters.AddWithValue("@totalCount", contents.Count.ToString());
																	sQLiteCommand10.Parameters.AddWithValue("@jobName", JOBNAME);
																	sQLiteCommand10.Parameters.AddWithValue("@pstFile", filePath2);
																	sQLiteCommand10.Parameters.AddWithValue("@folderPath", text);
																	sQLiteCommand10.ExecuteNonQuery();
																}
																catch (Exception)
																{
																}
															}));
														}
														else
														{
															progressBar1.Style = ProgressBarStyle.Continuous;
															progressBar1.Maximum = contents.Count + 1;
															prstatus.Text = "Loading Message";
															try
															{
																SQLiteCommand sQLiteCommand11 = sqlite_conn.CreateCommand();
																sQLiteCommand11.CommandText = "update SAVELOG set TotalCount=@totalCount where  JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand11.Parameters.AddWithValue("@totalCount", contents.Count.ToString());
																sQLiteCommand11.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand11.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand11.Parameters.AddWithValue("@folderPath", text);
																sQLiteCommand11.ExecuteNonQuery();
															}
															catch (Exception)
															{
															}
														}
														savingTaskLog.TotalCount = contents.Count.ToString();
														savingTaskLog.Status = "Importing";
														// An empty folder is recorded as a success with
														// SavedCount 0 and marked COMPLETED, without any
														// upload.
														if (contents.Count <= 0)
														{
															savingTaskLog.TotalCount = contents.Count.ToString();
															savingTaskLog.SavedCount = "0";
															savingTaskLog.Status = "Success";
															try
															{
																SQLiteCommand sQLiteCommand14 = sqlite_conn.CreateCommand();
																sQLiteCommand14.CommandText = "update SAVELOG set Status='Success' where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand14.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand14.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand14.Parameters.AddWithValue("@folderPath", text);
																sQLiteCommand14.ExecuteNonQuery();
															}
															catch
															{
															}
															try
															{
																SQLiteCommand sQLiteCommand15 = sqlite_conn.CreateCommand();
																sQLiteCommand15.CommandText = "update FOLDERLIST set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand15.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand15.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand15.Parameters.AddWithValue("@folderPath", item2.folderPath ?? "");
																sQLiteCommand15.ExecuteNonQuery();
															}
															catch
															{
															}
														}
														else
														{
															// i is 1-based after the increment. Its value is
															// used both for the progress bar and for the
															// SavedCount stored for resume display.
															int i = 0;
															int counter = contents.Count;
															foreach (MessageInfo item3 in contents)
															{
																try
																{
																	int num = i;
																	i = num + 1;
																	if (abort_process)
																	{
																		break;
																	}
																	// Unless SoftwareAs is exactly "Full", at most 30
																	// messages are uploaded per folder. i is incremented
																	// before this test, so the 31st message ends the
																	// folder's loop. The folder is still marked Success
																	// and COMPLETED afterwards.
																	if (SoftwareAs != "Full" && i > 30)
																	{
																		break;
																	}
																	bool flag2 = false;
																	MapiMessage message = personalStorage.ExtractMessage(item3);
																	string status = "";
																	int num2 = 0;
																	// This retries the same message every 10 seconds for
																	// as long as the status keeps matching the condition
																	// below. There is no attempt cap here; only
																	// abort_process, checked per message, stops the
																	// folder.
																	while (true)
																	{
																		// Messages whose DeliveryTime is outside the date
																		// range are never sent. The progress count below
																		// still advances for them, so SavedCount counts
																		// messages visited, not messages uploaded.
																		if (sourceFL.datefilter && !InBetween(message.DeliveryTime, sourceFL.clsDateFiler.startdate, sourceFL.clsDateFiler.enddate))
																		{
																			flag2 = true;
																		}
																		// Messages whose class contains "activity" are never
																		// sent. status then stays empty, and the loop exits
																		// on the next check.
																		if (!flag2 && !message.MessageClass.ToLower().Contains("activity") && o365_Lib.exservices != null && o365_Lib.EWS_CurrentFolder != null)
																		{
																			status = o365_Lib.ImportOffice365Server(message.MessageClass, message);
																		}
																		if (!status.ToLower().Contains("error") || !status.ToLower().Contains("the server cannot service this request right now"))
																		{
																			break;
																		}
																		num2++;
																		string text2 = "Please wait - uploading again - Attept - " + num2 + Environment.NewLine;
																		text2 += status.Replace("--", Environment.NewLine);
																		ReportingMessage(text2, i);
																		Thread.Sleep(10000);
																	}
																	// UI updates and the SavedCount write are marshalled
																	// to the UI thread whenever this runs on the worker.
																	// The Invoke is synchronous, so each message's row
																	// is written before the next extraction starts.
																	if (label1.InvokeRequired)
																	{
																		label1.Invoke(new MethodInvoker(delegate
																		{
																			try
																			{
																				progressBar1.Value = i;
																				savingTaskLog.SavedCount = i.ToString();
																				fastObjectListView1.RefreshObject(savingTaskLog);
																				string text3 = status + " -- Saving Message " + i + "/" + counter + ": ( " + message.Subject + " )";
																				prstatus.Text = text3;
																				ReportingMessage(text3, i);
																				SQLiteCommand sQLiteCommand16 = sqlite_conn.CreateCommand();
																				sQLiteCommand16.CommandText = "update SAVELOG set SavedCount=@savedCount where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																				sQLiteCommand16.Parameters.AddWithValue("@savedCount", i.ToString());
																				sQLiteCommand16.Parameters.AddWithValue("@jobName", JOBNAME);
																				sQLiteCommand16.Parameters.AddWithValue("@pstFile", filePath2);
																				sQLiteCommand16.Parameters.AddWithValue("@folderPath", text);
																				sQLiteCommand16.ExecuteNonQuery();
																			}
																			catch (Exception)
																			{
																			}
																		}));
																	}
																	else
																	{
																		try
																		{
																			savingTaskLog.SavedCount = i.ToString();
																			fastObjectListView1.RefreshObject(savingTaskLog);
																			string text4 = status + " -- Saving Message " + i + "/" + counter + ": ( " + message.Subject + " )";
																			prstatus.Text = text4;
																			ReportingMessage(text4, i);
																			SQLiteCommand sQLiteCommand17 = sqlite_conn.CreateCommand();
																			sQLiteCommand17.CommandText = "update SAVELOG set SavedCount=@savedCount where  JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																			sQLiteCommand17.Parameters.AddWithValue("@savedCount", i.ToString());
																			sQLiteCommand17.Parameters.AddWithValue("@jobName", JOBNAME);
																			sQLiteCommand17.Parameters.AddWithValue("@pstFile", filePath2);
																			sQLiteCommand17.Parameters.AddWithValue("@folderPath", text);
																			sQLiteCommand17.ExecuteNonQuery();
																		}
																		catch (Exception)
																		{
																		}
																	}
																}
																catch
																{
																}
															}
															// An abort leaves the folder's rows unfinished.
															if (abort_process)
															{
																break;
															}
															// Success and COMPLETED are set after the loop
															// whether or not it ended by the 30-message limit.
															savingTaskLog.Status = "Success";
															try
															{
																SQLiteCommand sQLiteCommand18 = sqlite_conn.CreateCommand();
																sQLiteCommand18.CommandText = "update SAVELOG set Status='Success' where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand18.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand18.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand18.Parameters.AddWithValue("@folderPath", text);
																sQLiteCommand18.ExecuteNonQuery();
															}
															catch
															{
															}
															try
															{
																SQLiteCommand sQLiteCommand19 = sqlite_conn.CreateCommand();
																sQLiteCommand19.CommandText = "update FOLDERLIST set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
																sQLiteCommand19.Parameters.AddWithValue("@jobName", JOBNAME);
																sQLiteCommand19.Parameters.AddWithValue("@pstFile", filePath2);
																sQLiteCommand19.Parameters.AddWithValue("@folderPath", item2.folderPath ?? "");
																sQLiteCommand19.ExecuteNonQuery();
															}
															catch
															{
															}
														}
														if (prstatus.InvokeRequired)
														{
															prstatus.Invoke(new MethodInvoker(delegate
															{
																prstatus.Text = "Loading Message";
																progressBar1.Style = ProgressBarStyle.Marquee;
																savedLog.Add(savingTaskLog);
																fastObjectListView1.RefreshObject(savingTaskLog);
															}));
														}
														else
														{
															prstatus.Text = "Loading Message";
															progressBar1.Style = ProgressBarStyle.Marquee;
															savedLog.Add(savingTaskLog);
															fastObjectListView1.RefreshObject(savingTaskLog);
														}
														continue;
													}
													catch
													{
														continue;
													}
												}
												continue;
											}
											catch
											{
												continue;
											}
										}
										// This is reached only for folders whose folderFilter is
										// false, meaning the user deselected them.
										try
										{
											SQLiteCommand sQLiteCommand20 = sqlite_conn.CreateCommand();
											sQLiteCommand20.CommandText = "update FOLDERLIST set STATUS='SKIPED-BYUSER' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
											sQLiteCommand20.Parameters.AddWithValue("@jobName", JOBNAME);
											sQLiteCommand20.Parameters.AddWithValue("@pstFile", filePath2);
											sQLiteCommand20.Parameters.AddWithValue("@folderPath", item2.folderPath ?? "");
											sQLiteCommand20.ExecuteNonQuery();
										}
										catch
										{
										}
									}
									catch
									{
									}
								}
								sourceFL.TaskLog = savedLog;
							}
						}
						catch (Exception ex)
						{
							errormessage = ex.Message;
						}
					}
					else
					{
						errormessage = "File not found";
					}
					// errormessage is set when the file is missing or can't be read. Any non-empty
					// value replaces the file's status, so the file is not treated as COMPLETED and
					// will be retried.
					if (!string.IsNullOrEmpty(errormessage))
					{
						sourceFL.Status = errormessage;
						if (button2.InvokeRequired)
						{
							button2.Invoke(new MethodInvoker(delegate
							{
								prstatus.Text = errormessage;
							}));
						}
						else
						{
							prstatus.Text = errormessage;
						}
						try
						{
							SQLiteCommand sQLiteCommand21 = sqlite_conn.CreateCommand();
							sQLiteCommand21.CommandText = "update MAPPINGTABLE set STATUS=@status where JOBNAME=@jobName and PSTFILE=@pstFile";
							sQLiteCommand21.Parameters.AddWithValue("@status", errormessage);
							sQLiteCommand21.Parameters.AddWithValue("@jobName", JOBNAME);
							sQLiteCommand21.Parameters.AddWithValue("@pstFile", filePath2);
							sQLiteCommand21.ExecuteNonQuery();
						}
						catch (Exception)
						{
						}
					}
					else if (!abort_process)
					{
						sourceFL.Status = "COMPLETED";
						try
						{
							SQLiteCommand sQLiteCommand22 = sqlite_conn.CreateCommand();
							sQLiteCommand22.CommandText = "update MAPPINGTABLE set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile";
							sQLiteCommand22.Parameters.AddWithValue("@jobName", JOBNAME);
							sQLiteCommand22.Parameters.AddWithValue("@pstFile", filePath2);
							sQLiteCommand22.ExecuteNonQuery();
						}
						catch (Exception)
						{
						}
					}
				}
				// The job is marked COMPLETED even when individual files ended with an error
				// status. Per-file state lives in MAPPINGTABLE.
				try
				{
					SQLiteCommand sQLiteCommand23 = sqlite_conn.CreateCommand();
					sQLiteCommand23.CommandText = "update JOB set JOBSTATUS='COMPLETED',JOBLASTMODIFYNAME=@modifiedDate where JOBNAME=@jobName";
					sQLiteCommand23.Parameters.AddWithValue("@modifiedDate", DateTime.Now.ToString());
					sQLiteCommand23.Parameters.AddWithValue("@jobName", JOBNAME);
					sQLiteCommand23.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				// GenrateReport runs only on the marshalled path, when this method executes off
				// the UI thread.
				if (button2.InvokeRequired)
				{
					button2.Invoke(new MethodInvoker(delegate
					{
						button11.Enabled = true;
						panel6.Enabled = true;
						groupBox2.Enabled = true;
						progressBar1.Value = 0;
						button10.Enabled = false;
						progressBar1.Style = ProgressBarStyle.Blocks;
						fastObjectListView1.ClearObjects();
						fastObjectListView1.Enabled = false;
						if (string.IsNullOrEmpty(errormessage))
						{
							button11.Text = "Completed";
							prstatus.Text = "Saving Completed Successfully";
						}
						else
						{
							button11.Text = "Start Importing";
						}
						GenrateReport(textBox1.Text);
					}));
				}
				else
				{
					button11.Enabled = true;
					panel6.Enabled = true;
					groupBox2.Enabled = true;
					progressBar1.Value = 0;
					button10.Enabled = false;
					progressBar1.Style = ProgressBarStyle.Blocks;
					fastObjectListView1.ClearObjects();
					fastObjectListView1.Enabled = false;
					if (string.IsNullOrEmpty(errormessage))
					{
						button11.Text = "Completed";
						prstatus.Text = "Saving Completed Successfully";
					}
					else
					{
						button11.Text = "Start Importing";
					}
				}
				try
				{
					// When the user asked to abort, the form closes after the database state above
					// has been written.
					if (abort_process)
					{
						Close();
					}
				}
				catch
				{
				}
				// process_running is set to true per file inside the loop and cleared only here.
				process_running = false;
			}
		}

		/// <summary>
		/// This doubles single quotes for SQLite string literals and maps null to an empty literal.
		/// It applies only inside single-quoted literals in the concatenated queries.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
