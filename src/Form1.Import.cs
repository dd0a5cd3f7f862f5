/*
 * Runs an import job on a worker thread. First it records the job, each source file, the file's
 * selected folders and the target mailboxes in SQLite. Then it opens each personal storage file,
 * gets or creates each selected folder on the server through O365_Lib, and uploads the folder's
 * messages one by one. Progress goes to the list controls through Invoke, and to SAVELOG,
 * FOLDERLIST and MAPPINGTABLE rows keyed by job name, file path and folder path. Shared fields
 * such as errormessage, abort_process, FolderList and personalStorage carry state between the
 * steps. errormessage decides whether folders are skipped and whether a file is marked COMPLETED.
 */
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
		/// <summary>
		/// Has the DoWork handler signature, so the code allows for running off the UI thread and
		/// routes every control change through Invoke when InvokeRequired is true. It works in
		/// three passes: it writes the job, file, folder and mailbox rows, then imports each file,
		/// then marks the job and restores the controls.
		/// </summary>
		private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
		{
			string SourceOSTPath = "";
			string JOBNAME = textBox1.Text;
			string mailbox = "";
			// button2 only serves as the thread test, and the same block runs directly when
			// already on the UI thread. The inputs are disabled for the run and button10 is
			// enabled.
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
			// A JOB row is added only when the count of rows with this name and a status other
			// than COMPLETED is zero. A name whose earlier rows are all COMPLETED therefore gets
			// another PENDING row. A failed insert is swallowed.
			if (sqlRecordCount(sqlite_conn, "select * from JOB where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and JOBSTATUS !='COMPLETED'") == 0)
			{
				try
				{
					SQLiteCommand command = sqlite_conn.CreateCommand();
					command.CommandText = "insert into JOB('JOBNAME','JOBDATE','JOBSTATUS','LOGINUSERNAME') values(@jobName,@jobDate,'PENDING',@userName)";
					command.Parameters.AddWithValue("@jobName", JOBNAME);
					command.Parameters.AddWithValue("@jobDate", DateTime.Now.ToString());
					command.Parameters.AddWithValue("@userName", username ?? "");
					command.ExecuteNonQuery();
				}
				catch
				{
				}
			}
			// checked makes integer overflow in this block throw OverflowException instead of
			// wrapping, for example on i++ or contents.Count + 1. Such a throw lands in the
			// nearest empty catch.
			checked
			{
				foreach (sourceFileList sourceFL in sourceFileListData)
				{
					try
					{
						// The path itself is the PSTFILE and PSTPATH key in every table, here and
						// in the upload loop below.
						string filePath = sourceFL.FilePath;
						// Keeps one MAPPINGTABLE row per job and file that is not COMPLETED. A
						// missing row is inserted with all options. An existing row only has its
						// mailbox updated, so changed filter options are not written here.
						// Booleans are stored through ToString as "True" or "False".
						if (sqlRecordCount(sqlite_conn, "select * from MAPPINGTABLE where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTFILE='" + EscapeSqlLiteral(filePath) + "' and STATUS !='COMPLETED'") == 0)
						{
							SQLiteCommand command = sqlite_conn.CreateCommand();
							command.CommandText = "insert into MAPPINGTABLE('JOBNAME','PSTFILE','MAILBOXNAME','STATUS','skipempty','applyfilter','datefilter','startdate','enddate') values(@jobName,@pstFile,@mailbox,@status,@skipEmpty,@applyFilter,@dateFilter,@startDate,@endDate)";
							command.Parameters.AddWithValue("@jobName", JOBNAME);
							command.Parameters.AddWithValue("@pstFile", filePath);
							command.Parameters.AddWithValue("@mailbox", sourceFL.Mailbox ?? "");
							command.Parameters.AddWithValue("@status", sourceFL.Status ?? "");
							command.Parameters.AddWithValue("@skipEmpty", sourceFL.skipempty.ToString());
							command.Parameters.AddWithValue("@applyFilter", sourceFL.applyfilter.ToString());
							command.Parameters.AddWithValue("@dateFilter", sourceFL.datefilter.ToString());
							// With no date filter object, the null-conditional yields null and ??
							// turns it into an empty string.
							command.Parameters.AddWithValue("@startDate", sourceFL.clsDateFiler?.startdate.ToString() ?? "");
							command.Parameters.AddWithValue("@endDate", sourceFL.clsDateFiler?.enddate.ToString() ?? "");
							command.ExecuteNonQuery();
						}
						else
						{
							SQLiteCommand command = sqlite_conn.CreateCommand();
							command.CommandText = "update MAPPINGTABLE set MAILBOXNAME=@mailbox where JOBNAME=@jobName and PSTFILE=@pstFile and STATUS !='COMPLETED'";
							command.Parameters.AddWithValue("@mailbox", sourceFL.Mailbox ?? "");
							command.Parameters.AddWithValue("@jobName", JOBNAME);
							command.Parameters.AddWithValue("@pstFile", filePath);
							command.ExecuteNonQuery();
						}
						// FolderList is a shared field. Here it holds the user's folder selection
						// for the file, and the import pass replaces it later.
						FolderList = sourceFL.Folder;
						foreach (clsFolderList folder in FolderList)
						{
							// Same pattern per folder: insert a PENDING row with its item count,
							// or only refresh folderFilter on a row that is not COMPLETED.
							if (sqlRecordCount(sqlite_conn, "select * from FOLDERLIST where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTFILE='" + EscapeSqlLiteral(filePath) + "'and FOLDERPATH='" + EscapeSqlLiteral(folder.folderPath) + "'") == 0)
							{
								SQLiteCommand command = sqlite_conn.CreateCommand();
								command.CommandText = "insert into FOLDERLIST('JOBNAME','PSTFILE','FOLDERPATH','STATUS','ItemCount','folderFilter') values(@jobName,@pstFile,@folderPath,'PENDING',@itemCount,@folderFilter)";
								command.Parameters.AddWithValue("@jobName", JOBNAME);
								command.Parameters.AddWithValue("@pstFile", filePath);
								command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
								command.Parameters.AddWithValue("@itemCount", folder.itemCount.ToString());
								command.Parameters.AddWithValue("@folderFilter", folder.folderFilter.ToString());
								command.ExecuteNonQuery();
							}
							else
							{
								SQLiteCommand command = sqlite_conn.CreateCommand();
								command.CommandText = "update FOLDERLIST set folderFilter=@folderFilter where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH=@folderPath and STATUS !='COMPLETED'";
								command.Parameters.AddWithValue("@folderFilter", folder.folderFilter.ToString());
								command.Parameters.AddWithValue("@jobName", JOBNAME);
								command.Parameters.AddWithValue("@pstFile", filePath);
								command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
								command.ExecuteNonQuery();
							}
						}
					}
					catch
					{
					}
				}
				// Each target mailbox gets one SERVERMAILBOXLIST row per job, and the count check
				// stops duplicates in MailBoxList from adding more.
				try
				{
					foreach (string mailBox in MailBoxList)
					{
						if (sqlRecordCount(sqlite_conn, "select * from SERVERMAILBOXLIST where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and MAILBOX =='" + EscapeSqlLiteral(mailBox) + "'") == 0)
						{
							try
							{
								SQLiteCommand command = sqlite_conn.CreateCommand();
								command.CommandText = "insert into SERVERMAILBOXLIST('JOBNAME','MAILBOX') values(@jobName,@mailbox)";
								command.Parameters.AddWithValue("@jobName", JOBNAME);
								command.Parameters.AddWithValue("@mailbox", mailBox ?? "");
								command.ExecuteNonQuery();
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
				// Import pass. A new O365_Lib is built for each file's mailbox before the abort
				// check. Files whose in-memory status is COMPLETED are skipped.
				foreach (sourceFileList sourceFL in sourceFileListData)
				{
					string filePath = sourceFL.FilePath;
					currentmailbox = sourceFL.Mailbox;
					_access_paramiter.currentmailbox = currentmailbox;
					o365_Lib = new O365_Lib(exservices, _access_paramiter, currentmailbox);
					process_running = true;
					if (abort_process)
					{
						break;
					}
					if (sourceFL.Status == "COMPLETED")
					{
						continue;
					}
					// SourceOSTPath holds the same value as filePath. The DestinationStoreName
					// field takes the file name.
					SourceOSTPath = sourceFL.FilePath;
					DestinationStoreName = sourceFL.FileName;
					// PROCESSING is written before the file is opened. A crash or an abort leaves
					// this value in MAPPINGTABLE, and that is not COMPLETED, so the file is retried.
					sourceFL.Status = "PROCESSING";
					// savedLog gathers this file's folder logs and becomes its TaskLog at the end.
					List<SavingTaskLog> savedLog = new List<SavingTaskLog>();
					mailbox = sourceFL.Mailbox;
					try
					{
						SQLiteCommand command = sqlite_conn.CreateCommand();
						command.CommandText = "update MAPPINGTABLE set STATUS=@status where JOBNAME=@jobName and PSTFILE=@pstFile";
						command.Parameters.AddWithValue("@status", sourceFL.Status);
						command.Parameters.AddWithValue("@jobName", JOBNAME);
						command.Parameters.AddWithValue("@pstFile", filePath);
						command.ExecuteNonQuery();
					}
					catch (Exception)
					{
					}
					// A missing file skips the import and sets errormessage, and the status block
					// after it writes that text to MAPPINGTABLE.
					if (File.Exists(SourceOSTPath))
					{
						try
						{
							// Besides disabling the inputs, this resets errormessage for the file,
							// so an error left from an earlier file does not block this file's
							// folders.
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
							// The storage goes into the personalStorage field because
							// RootFolderData and the loop below read it through that field. The
							// using block disposes it at the end of each file.
							using (personalStorage = PersonalStorage.FromFile(SourceOSTPath))
							{
								// This break leaves the file loop, not just the using block, so
								// later files are not started. The storage is still disposed.
								if (abort_process)
								{
									break;
								}
								// Without a filter, every folder that RootFolderData puts into
								// FolderList is imported. With a filter, the fresh FolderList
								// filled by RootFolderData becomes the lookup list. FolderList is
								// then switched to the user's selection, and each selected folder
								// gets its folderInfo by matching folderPath. A lookup that throws
								// leaves that folder's folderInfo as it was.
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
										FolderList = sourceFL.Folder;
										foreach (clsFolderList folder in FolderList)
										{
											try
											{
												folder.folderInfo = GetFolderInfo(list, folder.folderPath);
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
								foreach (clsFolderList folder in FolderList)
								{
									try
									{
										if (abort_process)
										{
											break;
										}
										if (folder.folderFilter)
										{
											// errormessage is shared with the rest of the run.
											// Once it is non-empty for this file, all remaining
											// selected folders are skipped without any database
											// change.
											if (!string.IsNullOrEmpty(errormessage))
											{
												continue;
											}
											SavingTaskLog savingTaskLog = new SavingTaskLog();
											savingTaskLog.FilePath = SourceOSTPath;
											try
											{
												bool skippedEmpty = false;
												// With skipempty on, a folder whose stored itemCount
												// is 0 is never opened. It is marked SKIPED with
												// folderFilter 'False', the same text bool.ToString
												// writes.
												if (sourceFL.skipempty && folder.itemCount == 0)
												{
													try
													{
														SQLiteCommand command = sqlite_conn.CreateCommand();
														command.CommandText = "update FOLDERLIST set folderFilter='False',STATUS='SKIPED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
														command.Parameters.AddWithValue("@jobName", JOBNAME);
														command.Parameters.AddWithValue("@pstFile", filePath);
														command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
														command.ExecuteNonQuery();
													}
													catch
													{
													}
													skippedEmpty = true;
												}
												if (skippedEmpty)
												{
													continue;
												}
												// folderInfo.EntryId ties the list entry back to the
												// open storage. A null folderInfo throws here, and
												// the outer catch skips the folder.
												FolderInfo folderById = personalStorage.GetFolderById(folder.folderInfo.EntryId);
												string folderPath = folder.folderPath;
												// Folders without a path are skipped, because the
												// path is both the argument to InitFolderPathID and
												// part of the SAVELOG key.
												if (string.IsNullOrEmpty(folderPath))
												{
													continue;
												}
												try
												{
													// Creates one SAVELOG row per job, file and folder
													// with status IMPORTING. The updates below change
													// its Status, TotalCount and SavedCount.
													string cmdText = "select * from SAVELOG where JOBNAME='" + EscapeSqlLiteral(JOBNAME) + "' and PSTPATH =='" + EscapeSqlLiteral(filePath) + "' and FOLDERPATH =='" + EscapeSqlLiteral(folderPath) + "'";
													if (sqlRecordCount(sqlite_conn, cmdText) == 0)
													{
														SQLiteCommand command = sqlite_conn.CreateCommand();
														command.CommandText = "insert into SAVELOG('JOBNAME','PSTPATH','FOLDERPATH','Status','MAILBOXNAME') values(@jobName,@pstFile,@folderPath,'IMPORTING',@mailbox)";
														command.Parameters.AddWithValue("@jobName", JOBNAME);
														command.Parameters.AddWithValue("@pstFile", filePath);
														command.Parameters.AddWithValue("@folderPath", folderPath);
														command.Parameters.AddWithValue("@mailbox", mailbox ?? "");
														command.ExecuteNonQuery();
													}
												}
												catch (Exception)
												{
												}
												// InitFolderPathID is called up to six times. Each
												// null result raises attempt and sleeps 9999 ms.
												// After the fifth sleep, one last call is made and
												// the loop ends whatever it returns, after about 50
												// seconds of waiting. With exservices null, no call
												// is made and only the existing EWS_CurrentFolder is
												// checked.
												int attempt = 0;
												while (true)
												{
													if (exservices != null)
													{
														o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(folderPath, folderById.ContainerClass);
													}
													if ((o365_Lib.EWS_CurrentFolder != null) || attempt >= 5)
													{
														break;
													}
													attempt++;
													if (exservices != null)
													{
														// ExchangeService.Timeout is in milliseconds, so
														// this allows 800 seconds for the calls that follow.
														exservices.Timeout = 800000;
													}
													ReportingMessage("Please wait - Creating Folders", 0);
													Thread.Sleep(9999);
												}
												// A non-empty errormessage here becomes the file's
												// status, and the folder still proceeds if its
												// server folder was found.
												if (!string.IsNullOrEmpty(errormessage))
												{
													sourceFL.Status = errormessage;
												}
												// If no server folder was obtained, nothing is
												// uploaded and the folder's SAVELOG row stays
												// IMPORTING. The continue after this block moves on
												// to the next folder.
												if (o365_Lib.EWS_CurrentFolder != null)
												{
													savingTaskLog.FolderPath = folderPath;
													try
													{
														// prstatus.InvokeRequired is the thread test. The
														// Loading update to SAVELOG runs inside the UI
														// delegate, so it executes on the UI thread.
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
																	SQLiteCommand command = sqlite_conn.CreateCommand();
																	command.CommandText = "update SAVELOG set STATUS=@status where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																	command.Parameters.AddWithValue("@status", savingTaskLog.Status);
																	command.Parameters.AddWithValue("@jobName", JOBNAME);
																	command.Parameters.AddWithValue("@pstFile", filePath);
																	command.Parameters.AddWithValue("@folderPath", folderPath);
																	command.ExecuteNonQuery();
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
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update SAVELOG set STATUS=@status where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@status", savingTaskLog.Status);
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folderPath);
																command.ExecuteNonQuery();
															}
															catch (Exception)
															{
															}
														}
														// GetContents lists the message entries, and each
														// message is extracted one at a time below.
														MessageInfoCollection contents = folderById.GetContents();
														if (prstatus.InvokeRequired)
														{
															prstatus.Invoke(new MethodInvoker(delegate
															{
																progressBar1.Style = ProgressBarStyle.Continuous;
																// Maximum is Count + 1 so that progressBar1.Value =
																// i, which reaches at most Count, stays in range.
																// For 12 messages, Maximum is 13 and the last Value
																// is 12.
																progressBar1.Maximum = contents.Count + 1;
																prstatus.Text = "Loading Message";
																try
																{
																	SQLiteCommand command = sqlite_conn.CreateCommand();
																	command.CommandText = "update SAVELOG set TotalCount=@totalCount where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																	command.Parameters.AddWithValue("@totalCount", contents.Count.ToString());
																	command.Parameters.AddWithValue("@jobName", JOBNAME);
																	command.Parameters.AddWithValue("@pstFile", filePath);
																	command.Parameters.AddWithValue("@folderPath", folderPath);
																	command.ExecuteNonQuery();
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
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update SAVELOG set TotalCount=@totalCount where  JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@totalCount", contents.Count.ToString());
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folderPath);
																command.ExecuteNonQuery();
															}
															catch (Exception)
															{
															}
														}
														savingTaskLog.TotalCount = contents.Count.ToString();
														savingTaskLog.Status = "Importing";
														// An empty folder needs no upload, so SAVELOG
														// becomes Success and FOLDERLIST becomes COMPLETED
														// at once.
														if (contents.Count <= 0)
														{
															savingTaskLog.TotalCount = contents.Count.ToString();
															savingTaskLog.SavedCount = "0";
															savingTaskLog.Status = "Success";
															try
															{
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update SAVELOG set Status='Success' where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folderPath);
																command.ExecuteNonQuery();
															}
															catch
															{
															}
															try
															{
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update FOLDERLIST set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
																command.ExecuteNonQuery();
															}
															catch
															{
															}
														}
														else
														{
															// i rises before the abort and limit checks and is
															// written as SavedCount. It therefore counts
															// messages reached, including those left out by the
															// date filter or the activity check.
															int i = 0;
															int counter = contents.Count;
															foreach (MessageInfo messageInfo in contents)
															{
																try
																{
																	i++;
																	if (abort_process)
																	{
																		break;
																	}
																	// Unless SoftwareAs is "Full", the loop stops when i
																	// reaches 31, so at most 30 messages per folder are
																	// handled. A folder of 45 messages handles 30.
																	if (SoftwareAs != "Full" && i > 30)
																	{
																		break;
																	}
																	bool outsideDateRange = false;
																	MapiMessage message = personalStorage.ExtractMessage(messageInfo);
																	string status = "";
																	int uploadAttempt = 0;
																	while (true)
																	{
																		// A DeliveryTime that InBetween rejects marks the
																		// message as left out. Status stays empty, so the
																		// loop ends at once with no upload.
																		if (sourceFL.datefilter && !InBetween(message.DeliveryTime, sourceFL.clsDateFiler.startdate, sourceFL.clsDateFiler.enddate))
																		{
																			outsideDateRange = true;
																		}
																		// Messages whose class contains "activity", in any
																		// letter case, are not uploaded. No message is
																		// uploaded while the service or the current folder
																		// is null.
																		if (!outsideDateRange && !message.MessageClass.ToLower().Contains("activity") && o365_Lib.exservices != null && o365_Lib.EWS_CurrentFolder != null)
																		{
																			status = o365_Lib.ImportOffice365Server(message.MessageClass, message);
																		}
																		// The loop repeats only when the status contains
																		// both "error" and the busy-server text, ignoring
																		// case. Any other result, including an empty one,
																		// ends it. Each repeat waits 10 seconds, and there
																		// is no cap on the number of repeats.
																		if (!status.ToLower().Contains("error") || !status.ToLower().Contains("the server cannot service this request right now"))
																		{
																			break;
																		}
																		uploadAttempt++;
																		// The attempt number and the status text, with its
																		// "--" separators turned into line breaks, go to
																		// ReportingMessage.
																		string retryMessage = "Please wait - uploading again - Attept - " + uploadAttempt + Environment.NewLine;
																		retryMessage += status.Replace("--", Environment.NewLine);
																		ReportingMessage(retryMessage, i);
																		Thread.Sleep(10000);
																	}
																	// label1 serves as the thread test.
																	// progressBar1.Value is set only on this marshaled
																	// path.
																	if (label1.InvokeRequired)
																	{
																		label1.Invoke(new MethodInvoker(delegate
																		{
																			try
																			{
																				progressBar1.Value = i;
																				savingTaskLog.SavedCount = i.ToString();
																				fastObjectListView1.RefreshObject(savingTaskLog);
																				// The status line shows the upload result, then
																				// position i out of counter, then the subject.
																				string progressMessage = status + " -- Saving Message " + i + "/" + counter + ": ( " + message.Subject + " )";
																				prstatus.Text = progressMessage;
																				ReportingMessage(progressMessage, i);
																				SQLiteCommand command = sqlite_conn.CreateCommand();
																				command.CommandText = "update SAVELOG set SavedCount=@savedCount where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																				command.Parameters.AddWithValue("@savedCount", i.ToString());
																				command.Parameters.AddWithValue("@jobName", JOBNAME);
																				command.Parameters.AddWithValue("@pstFile", filePath);
																				command.Parameters.AddWithValue("@folderPath", folderPath);
																				command.ExecuteNonQuery();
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
																			string progressMessage = status + " -- Saving Message " + i + "/" + counter + ": ( " + message.Subject + " )";
																			prstatus.Text = progressMessage;
																			ReportingMessage(progressMessage, i);
																			SQLiteCommand command = sqlite_conn.CreateCommand();
																			command.CommandText = "update SAVELOG set SavedCount=@savedCount where  JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																			command.Parameters.AddWithValue("@savedCount", i.ToString());
																			command.Parameters.AddWithValue("@jobName", JOBNAME);
																			command.Parameters.AddWithValue("@pstFile", filePath);
																			command.Parameters.AddWithValue("@folderPath", folderPath);
																			command.ExecuteNonQuery();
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
																// This break exits the folder loop as well, so no
																// later folder of the file is handled. The file's
																// TaskLog is still assigned.
																break;
															}
															// Success and COMPLETED are set after the loop
															// whether or not it ended by the 30-message limit.
															savingTaskLog.Status = "Success";
															try
															{
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update SAVELOG set Status='Success' where JOBNAME=@jobName and PSTPATH ==@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folderPath);
																command.ExecuteNonQuery();
															}
															catch
															{
															}
															try
															{
																SQLiteCommand command = sqlite_conn.CreateCommand();
																command.CommandText = "update FOLDERLIST set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
																command.Parameters.AddWithValue("@jobName", JOBNAME);
																command.Parameters.AddWithValue("@pstFile", filePath);
																command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
																command.ExecuteNonQuery();
															}
															catch
															{
															}
														}
														// After each folder the bar returns to Marquee, and
														// the log joins savedLog on the UI thread.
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
										// Only folders whose folderFilter is false reach this
										// point, because every path for selected folders ends in
										// continue or break. Their FOLDERLIST row is marked
										// SKIPED-BYUSER.
										try
										{
											SQLiteCommand command = sqlite_conn.CreateCommand();
											command.CommandText = "update FOLDERLIST set STATUS='SKIPED-BYUSER' where JOBNAME=@jobName and PSTFILE=@pstFile and FOLDERPATH ==@folderPath";
											command.Parameters.AddWithValue("@jobName", JOBNAME);
											command.Parameters.AddWithValue("@pstFile", filePath);
											command.Parameters.AddWithValue("@folderPath", folder.folderPath ?? "");
											command.ExecuteNonQuery();
										}
										catch
										{
										}
									}
									catch
									{
									}
								}
								// The file's TaskLog is replaced by the folder logs of this run
								// only.
								sourceFL.TaskLog = savedLog;
							}
						}
						catch (Exception ex)
						{
							// Errors not caught inside, such as a failure to open the storage, end
							// this file and are stored as errormessage.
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
							SQLiteCommand command = sqlite_conn.CreateCommand();
							command.CommandText = "update MAPPINGTABLE set STATUS=@status where JOBNAME=@jobName and PSTFILE=@pstFile";
							command.Parameters.AddWithValue("@status", errormessage);
							command.Parameters.AddWithValue("@jobName", JOBNAME);
							command.Parameters.AddWithValue("@pstFile", filePath);
							command.ExecuteNonQuery();
						}
						catch (Exception)
						{
						}
					}
					else if (!abort_process)
					{
						// A file reaches COMPLETED only when there is no error and no abort.
						sourceFL.Status = "COMPLETED";
						try
						{
							SQLiteCommand command = sqlite_conn.CreateCommand();
							command.CommandText = "update MAPPINGTABLE set STATUS='COMPLETED' where JOBNAME=@jobName and PSTFILE=@pstFile";
							command.Parameters.AddWithValue("@jobName", JOBNAME);
							command.Parameters.AddWithValue("@pstFile", filePath);
							command.ExecuteNonQuery();
						}
						catch (Exception)
						{
						}
					}
					// The row is redrawn once its final status is set.
					if (objectListView1.InvokeRequired)
					{
						objectListView1.Invoke(new MethodInvoker(delegate { objectListView1.RefreshObject(sourceFL); }));
					}
					else
					{
						objectListView1.RefreshObject(sourceFL);
					}
				}
				// The job row is set COMPLETED after the loop whatever the outcome of each file,
				// and the current time is written into JOBLASTMODIFYNAME.
				try
				{
					SQLiteCommand command = sqlite_conn.CreateCommand();
					command.CommandText = "update JOB set JOBSTATUS='COMPLETED',JOBLASTMODIFYNAME=@modifiedDate where JOBNAME=@jobName";
					command.Parameters.AddWithValue("@modifiedDate", DateTime.Now.ToString());
					command.Parameters.AddWithValue("@jobName", JOBNAME);
					command.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				// Restores the controls and clears the progress list. button11 shows Completed
				// only when errormessage is empty, and errormessage reflects the last file that
				// reset or set it.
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
						// The report for the job name in textBox1 is built here, inside the UI
						// delegate.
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
					// After an abort, the form is closed once the job row and controls are
					// updated.
					if (abort_process)
					{
						Close();
					}
				}
				catch
				{
				}
				// process_running is set true for each file and cleared only here, at the end of
				// the run.
				process_running = false;
			}
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' literal in the count
		/// queries: it's becomes it''s. Null gives an empty string, so a null key matches only
		/// empty values.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
