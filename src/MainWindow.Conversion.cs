/*
 * Turns each document of the exported XML mailbox files into its own output file: a contact text
 * file, a calendar text file, or a Unicode Outlook message saved through Aspose.Email.
 * btnConvert_Click copies the grid rows and text box values on the UI thread and starts
 * ConvertMailboxes on a background thread. ConvertMailboxes loads each mailbox file, picks the
 * output kind for each document from its form attribute, and hands that document's XML to
 * ParseNodes through a fresh reader. ParseNodes walks the nodes once, collecting values into
 * locals and writing attachments as it meets them, then builds and writes the single output after
 * the walk. The worker and btnStop_Click share cancelMainParsing and cancelSecondaryParsing: the
 * stop button sets both, ConvertMailboxes clears them when it starts, and both loops check them.
 * StaysInFolder is checked before every attachment write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Aspose.Email;

namespace DXLConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Parses one exported item from the reader and writes one output file to sPathOutputFile.
		/// With bSaveContact set, it writes a contact text file. Otherwise, with bSaveCalendar set,
		/// it writes a calendar text file. Otherwise, it writes an Outlook message. Attachments are
		/// written into sOutFolderPath, which must end with a path separator because names are
		/// appended to it directly. Nearly every step swallows its own exceptions, so a malformed
		/// field leaves its value empty and parsing goes on.
		/// </summary>
		private void ParseNodes(ref XmlTextReader xmlReader, string sPathOutputFile, string sOutFolderPath, bool bSaveContact, bool bSaveCalendar, ref bool bHasAttachment, ref List<string> lstAttachments)
		{
			List<string> replaceFrom = new List<string>();
			List<string> replaceTo = new List<string>();
			// Holds the full path of each attachment written during the walk, in the order
			// written. For messages these paths are attached to the mail after the loop, and
			// several text-node log lines list them as collected so far.
			List<string> savedFiles = new List<string>();
			bool useColumnValues = false;
			List<string> columnValues1 = new List<string>();
			List<string> columnValues2 = new List<string>();
			List<string> columnValues3 = new List<string>();
			List<string> columnValues4 = new List<string>();
			List<string> columnValues5 = new List<string>();
			List<string> columnValues6 = new List<string>();
			List<string> columnValues7 = new List<string>();
			List<string> columnValues8 = new List<string>();
			string messageId = string.Empty;
			string subject = string.Empty;
			string toAddress = string.Empty;
			string fromAddress = string.Empty;
			string ccAddress = string.Empty;
			string bccAddress = string.Empty;
			string plainBody = string.Empty;
			string recordValue = string.Empty;
			// Collects every decoded body part in the order the body items are met. Attachment
			// handling searches it for the attachment's file name, so the header-name lookup can
			// only succeed when a body item comes before the attachment item in the document.
			string mimeText = string.Empty;
			string plainEncoding = string.Empty;
			string htmlBody = string.Empty;
			string htmlEncoding = string.Empty;
			string appendedText = string.Empty;
			string dateText = string.Empty;
			string otherValue1 = string.Empty;
			string otherValue2 = string.Empty;
			// itemField01 to itemField27 hold contact values. Each one is set by the branch whose
			// quoted name matches a field element, and the contact writer reads them after the
			// loop.
			string itemField01 = string.Empty;
			string itemField02 = string.Empty;
			string itemField03 = string.Empty;
			string itemField04 = string.Empty;
			string itemField05 = string.Empty;
			string itemField06 = string.Empty;
			string itemField07 = string.Empty;
			string itemField08 = string.Empty;
			string itemField09 = string.Empty;
			string itemField10 = string.Empty;
			string itemField11 = string.Empty;
			string itemField12 = string.Empty;
			string itemField13 = string.Empty;
			string itemField14 = string.Empty;
			string itemField15 = string.Empty;
			string itemField16 = string.Empty;
			string itemField17 = string.Empty;
			string itemField18 = string.Empty;
			string itemField19 = string.Empty;
			string itemField20 = string.Empty;
			string itemField21 = string.Empty;
			string itemField22 = string.Empty;
			string itemField23 = string.Empty;
			string itemField24 = string.Empty;
			string itemField25 = string.Empty;
			string itemField26 = string.Empty;
			string itemField27 = string.Empty;
			// The calendar writer reads entryBody, entrySubject, startDate and endDate; the
			// message and contact paths leave them empty.
			string entryBody = string.Empty;
			string entrySubject = string.Empty;
			string startDate = string.Empty;
			string endDate = string.Empty;
			// Holds tag text built from the reader's name after an element or end element is
			// handled. Text nodes and the next element are matched against it, so it decides which
			// local receives a value.
			string currentTag = string.Empty;
			// The first log line names the kind of item being parsed: the contact message replaces
			// the default, and the calendar message replaces it only when bSaveContact is false.
			string logText = StringTable.Get(39757);
			if (bSaveContact)
			{
				logText = StringTable.Get(39804);
			}
			else if (bSaveCalendar)
			{
				logText = StringTable.Get(39843);
			}
			txtLog_AppendText(logText, true);
			// Set by the end-element case when the chosen closing tag is reached. The next pass of
			// the loop then breaks, so nodes after that tag are not processed.
			bool stopParsing = false;
			// Set when ReadOuterXml has already moved the reader to the next node, which the loop
			// then handles without reading past it.
			bool nodeConsumed = false;
			// After ReadOuterXml the reader already sits on the following node, so calling Read
			// would skip that node; the condition then checks only EOF. Otherwise Read advances
			// the reader and returns false at the end of input, which ends the loop.
			while (nodeConsumed ? !xmlReader.EOF : xmlReader.Read())
			{
				nodeConsumed = false;
				// If either cancel flag or stopParsing is set, the body is skipped and control
				// falls to the break below, which ends the walk.
				if (!cancelSecondaryParsing && !cancelMainParsing && !stopParsing)
				{
					// Each node is handled in its own try, so an exception abandons only that node
					// and the walk goes on with the next one.
					try
					{
						switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
						{
							// When the previous tag text matches this entry, the whole element is
							// read out and the text between its first '>' (searched from index 1)
							// and the next '<' becomes dateText. For example, with '>' at 5 and
							// '<' at 25, Substring(6, 19) keeps characters 6 through 24.
							if (currentTag == StringTable.Get(39903))
							{
								string itemXml = xmlReader.ReadOuterXml();
								nodeConsumed = true;
								int start = itemXml.IndexOf('>', 1);
								if (start != -1)
								{
									int end = itemXml.IndexOf('<', start);
									if (end != -1)
									{
										dateText = itemXml.Substring(start + 1, end - start - 1);
									}
								}
								try
								{
									logText = StringTable.Get(39757) + StringTable.Get(39924);
									txtLog_AppendText(logText, true);
								}
								catch
								{
								}
							}
							else if (xmlReader.Name == StringTable.Get(39937))
							{
								// A field element is read out whole and then examined by substring
								// searches instead of by XML navigation. The mode flags decide
								// which set of names is tried: contact fields, then calendar
								// fields, then message fields.
								string itemXml = xmlReader.ReadOuterXml();
								nodeConsumed = true;
								char quote = '"';
								if (bSaveContact)
								{
									try
									{
										string itemValue = string.Empty;
										// The value lies between the opening marker and the
										// closing marker after it. Substring starts six characters
										// past the opening match: with the opening match at 40 and
										// the closing match at 58 it takes Substring(46, 12).
										int start = itemXml.IndexOf(StringTable.Get(39946));
										if (start != -1)
										{
											int end = itemXml.IndexOf(StringTable.Get(39959), start);
											if (end != -1)
											{
												itemValue = itemXml.Substring(start + 6, end - start - 6);
											}
										}
										// Only the first quoted name that matches is assigned, in
										// the order listed. A field without a value marker still
										// assigns an empty string to whichever name matches.
										if (itemXml.IndexOf(quote + StringTable.Get(39974) + quote) != -1)
										{
											itemField01 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(39991) + quote) != -1)
										{
											itemField02 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40014) + quote) != -1)
										{
											itemField03 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40049) + quote) != -1)
										{
											itemField04 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40090) + quote) != -1)
										{
											itemField05 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40113) + quote) != -1)
										{
											itemField06 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40150) + quote) != -1)
										{
											itemField07 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40169) + quote) != -1)
										{
											itemField08 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40188) + quote) != -1)
										{
											itemField09 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40215) + quote) != -1)
										{
											itemField10 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40232) + quote) != -1)
										{
											itemField11 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40245) + quote) != -1)
										{
											itemField12 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40266) + quote) != -1)
										{
											itemField13 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40281) + quote) != -1)
										{
											itemField14 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40290) + quote) != -1)
										{
											itemField15 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40297) + quote) != -1)
										{
											itemField16 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40308) + quote) != -1)
										{
											itemField17 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40335) + quote) != -1)
										{
											itemField18 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40362) + quote) != -1)
										{
											itemField19 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40383) + quote) != -1)
										{
											itemField20 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40402) + quote) != -1)
										{
											itemField21 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40425) + quote) != -1)
										{
											itemField22 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40464) + quote) != -1)
										{
											itemField23 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40479) + quote) != -1)
										{
											itemField24 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40496) + quote) != -1)
										{
											itemField25 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40527) + quote) != -1)
										{
											itemField26 = itemValue;
										}
										else if (itemXml.IndexOf(quote + StringTable.Get(40542) + quote) != -1)
										{
											itemField27 = itemValue;
										}
									}
									catch
									{
									}
								}
								else if (bSaveCalendar)
								{
									try
									{
										string itemValue = string.Empty;
										// A calendar item that contains the attachment marker is
										// written out as a file. Any other calendar item is read
										// as an inline value or as a start or end date below.
										if (itemXml.IndexOf(StringTable.Get(40565)) != -1)
										{
											try
											{
												string fileName = string.Empty;
												int start = itemXml.IndexOf(StringTable.Get(40565));
												if (start != -1)
												{
													try
													{
														// The name search begins 15 characters past the
														// attachment marker. The name runs from six
														// characters past the name marker up to the next
														// double quote found from seven characters past it:
														// with the marker at 20 and that quote at 35,
														// rest.Substring(26, 9) is kept.
														string rest = itemXml.Substring(start + 15);
														int pos = rest.IndexOf(StringTable.Get(40602));
														if (pos != -1)
														{
															int end = rest.IndexOf(quote, pos + 7);
															if (end != -1)
															{
																fileName = rest.Substring(pos + 6, end - pos - 6);
															}
														}
													}
													catch
													{
													}
												}
												// The data is read only when a name was found. The
												// base64 text starts two characters past the first
												// 24426 entry after the data marker and ends one
												// character before the closing marker: with start
												// 100 and end 500 it is Substring(102, 397), which
												// ends at index 498.
												start = itemXml.IndexOf(StringTable.Get(40652));
												if (start != -1 && fileName.Length > 0)
												{
													try
													{
														start = itemXml.IndexOf(StringTable.Get(24426), start);
														int end = itemXml.IndexOf(StringTable.Get(40671), start);
														if (end != -1)
														{
															string encoded = itemXml.Substring(start + 2, end - start - 1 - 2);
															bool isDoubleEncoded = false;
															// The item counts as double encoded when this entry
															// appears anywhere in it. In that case the decoded
															// bytes are read as UTF-8 text, and that text is
															// decoded from base64 a second time to get the file
															// contents.
															if (itemXml.IndexOf(StringTable.Get(40694)) != -1)
															{
																isDoubleEncoded = true;
															}
															byte[] data = Convert.FromBase64String(encoded);
															if (isDoubleEncoded)
															{
																// For a double-encoded attachment the name can be
																// replaced with one taken from mimeText. That name
																// runs from the last header entry before the name's
																// first occurrence up to the next 39577 entry, with
																// three entries removed. It is used only when
																// something remains after the removals.
																int namePos = mimeText.IndexOf(fileName);
																if (namePos != -1)
																{
																	int headerStart = mimeText.LastIndexOf(StringTable.Get(40729), namePos);
																	if (headerStart != -1)
																	{
																		int headerEnd = mimeText.IndexOf(StringTable.Get(39577), headerStart);
																		if (headerEnd != -1)
																		{
																			string headerName = mimeText.Substring(headerStart, headerEnd - headerStart);
																			headerName = headerName.Replace(StringTable.Get(40752), "");
																			headerName = headerName.Replace(StringTable.Get(24401), "");
																			headerName = headerName.Replace(StringTable.Get(24426), "");
																			if (headerName.Length > 0)
																			{
																				fileName = headerName;
																			}
																		}
																	}
																}
																string innerText = Encoding.UTF8.GetString(data);
																byte[] innerData = Convert.FromBase64String(innerText);
																// The name is appended directly to sOutFolderPath.
																// When StaysInFolder finds that the resolved path
																// leaves that folder, nothing is written or recorded
																// for this attachment.
																string filePath = sOutFolderPath + fileName;
																if (StaysInFolder(sOutFolderPath, filePath))
																{
																	// An existing file with this name is deleted and
																	// created again. A later attachment with the same
																	// name therefore overwrites an earlier one, while
																	// both entries stay in the lists.
																	if (File.Exists(filePath))
																	{
																		File.Delete(filePath);
																	}
																	using (BinaryWriter binaryWriter = new BinaryWriter(File.Create(filePath)))
																	{
																		binaryWriter.Write(innerData);
																	}
																	// Only calendar attachments are reported through
																	// bHasAttachment and lstAttachments; the caller uses
																	// them to log the attachment list for calendar
																	// documents.
																	bHasAttachment = true;
																	savedFiles.Add(filePath);
																	lstAttachments.Add(filePath);
																}
															}
															else
															{
																string filePath = sOutFolderPath + fileName;
																if (StaysInFolder(sOutFolderPath, filePath))
																{
																	if (File.Exists(filePath))
																	{
																		File.Delete(filePath);
																	}
																	using (BinaryWriter binaryWriter = new BinaryWriter(File.Create(filePath)))
																	{
																		binaryWriter.Write(data);
																	}
																	bHasAttachment = true;
																	savedFiles.Add(filePath);
																	lstAttachments.Add(filePath);
																}
															}
														}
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
										else
										{
											// A calendar item with a value marker fills at most
											// one of entryBody and entrySubject. An item without
											// one is checked for the start and end date markers.
											int start = itemXml.IndexOf(StringTable.Get(39946));
											if (start != -1)
											{
												int end = itemXml.IndexOf(StringTable.Get(39959), start);
												if (end != -1)
												{
													itemValue = itemXml.Substring(start + 6, end - start - 6);
												}
												// A calendar item with an inline value fills at most
												// one of entryBody and entrySubject. Items without that
												// value are checked below for the two date markers.
												if (itemXml.IndexOf(quote + StringTable.Get(12029) + quote) != -1)
												{
													entryBody = itemValue;
												}
												else if (itemXml.IndexOf(quote + StringTable.Get(13801) + quote) != -1)
												{
													entrySubject = itemValue;
												}
											}
											else
											{
												// The 40777 entry marks a start date and the 40848
												// entry an end date. In both cases the value lies
												// between the 40804 and 40825 entries.
												start = itemXml.IndexOf(StringTable.Get(40777));
												if (start != -1)
												{
													start = itemXml.IndexOf(StringTable.Get(40804));
													if (start != -1)
													{
														int end = itemXml.IndexOf(StringTable.Get(40825), start);
														if (end != -1)
														{
															// The offset 10 is the length of the value marker
															// searched for just above, so the date text starts
															// right after it.
															itemValue = itemXml.Substring(start + 10, end - start - 10);
															dateText = itemValue;
															// Text from the first 39315 entry onward is dropped
															// only when that entry is past position 0. The
															// remaining text is split at the 38919 entry: the
															// date part comes before it and the time part starts
															// one character after it.
															int pos = dateText.IndexOf(StringTable.Get(39315));
															if (pos > 0)
															{
																dateText = dateText.Substring(0, pos);
															}
															pos = dateText.IndexOf(StringTable.Get(38919));
															if (pos > 0)
															{
																string datePart = dateText.Substring(0, pos);
																// Only an eight-character date part and a
																// six-character time part are reformatted. The date
																// is cut at offsets 0, 4 and 6 into pieces of 4, 2
																// and 2 characters, and the time into three pairs at
																// offsets 0, 2 and 4, each rejoined with its
																// separator entry. Parts of any other length go to
																// Convert.ToDateTime unchanged.
																if (datePart.Length == 8)
																{
																	string year = datePart.Substring(0, 4);
																	string month = datePart.Substring(4, 2);
																	string day = datePart.Substring(6, 2);
																	datePart = year + StringTable.Get(13580) + month + StringTable.Get(13580) + day;
																}
																string timePart = dateText.Substring(pos + 1);
																if (timePart.Length == 6)
																{
																	string hour = timePart.Substring(0, 2);
																	string minute = timePart.Substring(2, 2);
																	string second = timePart.Substring(4, 2);
																	timePart = hour + StringTable.Get(38922) + minute + StringTable.Get(38922) + second;
																}
																// Convert.ToDateTime parses using the current
																// culture. The stored string is also formatted in
																// the current culture. A parse failure throws to the
																// outer catch and leaves startDate empty.
																startDate = Convert.ToDateTime(datePart + StringTable.Get(23450) + timePart).ToString();
															}
														}
													}
												}
												// The end date goes through the same steps as the
												// start date and is stored in endDate. Because both
												// use the same value markers, the first value marker
												// in the item is the one read for either date.
												start = itemXml.IndexOf(StringTable.Get(40848));
												if (start != -1)
												{
													start = itemXml.IndexOf(StringTable.Get(40804));
													if (start != -1)
													{
														int end = itemXml.IndexOf(StringTable.Get(40825), start);
														if (end != -1)
														{
															itemValue = itemXml.Substring(start + 10, end - start - 10);
															dateText = itemValue;
															int pos = dateText.IndexOf(StringTable.Get(39315));
															if (pos > 0)
															{
																dateText = dateText.Substring(0, pos);
															}
															pos = dateText.IndexOf(StringTable.Get(38919));
															if (pos > 0)
															{
																string datePart = dateText.Substring(0, pos);
																if (datePart.Length == 8)
																{
																	string year = datePart.Substring(0, 4);
																	string month = datePart.Substring(4, 2);
																	string day = datePart.Substring(6, 2);
																	datePart = year + StringTable.Get(13580) + month + StringTable.Get(13580) + day;
																}
																string timePart = dateText.Substring(pos + 1);
																if (timePart.Length == 6)
																{
																	string hour = timePart.Substring(0, 2);
																	string minute = timePart.Substring(2, 2);
																	string second = timePart.Substring(4, 2);
																	timePart = hour + StringTable.Get(38922) + minute + StringTable.Get(38922) + second;
																}
																endDate = Convert.ToDateTime(datePart + StringTable.Get(23450) + timePart).ToString();
															}
														}
													}
												}
											}
										}
									}
									catch
									{
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(12241) + quote) != -1)
								{
									// The from, to, cc, bcc and message-id fields each take the
									// text between the value markers. Then two replacements run on
									// that text, each swapping one entry for another, in that
									// order.
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											fromAddress = itemXml.Substring(start + 6, end - start - 6);
											fromAddress = fromAddress.Replace(StringTable.Get(34880), StringTable.Get(24401));
											fromAddress = fromAddress.Replace(StringTable.Get(34889), StringTable.Get(24426));
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(40871) + quote) != -1)
								{
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											toAddress = itemXml.Substring(start + 6, end - start - 6);
											toAddress = toAddress.Replace(StringTable.Get(34880), StringTable.Get(24401));
											toAddress = toAddress.Replace(StringTable.Get(34889), StringTable.Get(24426));
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(40884) + quote) != -1)
								{
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											ccAddress = itemXml.Substring(start + 6, end - start - 6);
											ccAddress = ccAddress.Replace(StringTable.Get(34880), StringTable.Get(24401));
											ccAddress = ccAddress.Replace(StringTable.Get(34889), StringTable.Get(24426));
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(40897) + quote) != -1)
								{
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											bccAddress = itemXml.Substring(start + 6, end - start - 6);
											bccAddress = bccAddress.Replace(StringTable.Get(34880), StringTable.Get(24401));
											bccAddress = bccAddress.Replace(StringTable.Get(34889), StringTable.Get(24426));
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(13801) + quote) != -1)
								{
									// The subject value is kept exactly as found, without the
									// replacements used for addresses.
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											subject = itemXml.Substring(start + 6, end - start - 6);
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(40920) + quote) != -1)
								{
									int start = itemXml.IndexOf(StringTable.Get(39946));
									if (start != -1)
									{
										int end = itemXml.IndexOf(StringTable.Get(39959), start);
										if (end != -1)
										{
											messageId = itemXml.Substring(start + 6, end - start - 6);
											messageId = messageId.Replace(StringTable.Get(34880), StringTable.Get(24401));
											messageId = messageId.Replace(StringTable.Get(34889), StringTable.Get(24426));
										}
									}
								}
								else if (itemXml.IndexOf(quote + StringTable.Get(12029) + quote) != -1)
								{
									try
									{
										// A body item holds base64 text that starts two characters
										// past the first 24426 entry after the 40941 marker and
										// ends one character before the closing 40966 marker. It
										// is decoded as UTF-8, and the text from the 40995 entry
										// onward is appended to mimeText.
										int start = itemXml.IndexOf(StringTable.Get(40941));
										if (start != -1)
										{
											start = itemXml.IndexOf(StringTable.Get(24426), start);
											int end = itemXml.IndexOf(StringTable.Get(40966), start);
											if (end != -1)
											{
												string encoded = itemXml.Substring(start + 2, end - start - 1 - 2);
												byte[] data = Convert.FromBase64String(encoded);
												string mimePart = Encoding.UTF8.GetString(data);
												int pos = mimePart.IndexOf(StringTable.Get(40995));
												if (pos != -1)
												{
													mimePart = mimePart.Substring(pos);
													mimeText += mimePart;
													// A part that contains 41022 becomes the plain body
													// and one that contains 41234 becomes the HTML body.
													// A later part of the same kind replaces the earlier
													// one, and a part matching neither is kept only in
													// mimeText.
													if (mimePart.IndexOf(StringTable.Get(41022)) != -1)
													{
														plainBody = mimePart;
														plainBody = plainBody.Replace(StringTable.Get(41045), "");
														// Header stripping happens only when the 41096 entry
														// is present. Everything up to and including the
														// second double quote after it is dropped.
														if (plainBody.IndexOf(StringTable.Get(41096)) != -1)
														{
															pos = plainBody.IndexOf(StringTable.Get(41096));
															pos = plainBody.IndexOf(quote, pos);
															pos = plainBody.IndexOf(quote, pos + 1);
															if (pos != -1)
															{
																plainBody = plainBody.Substring(pos + 1);
															}
															// The transfer-encoding value runs from 27
															// characters past the 41113 entry to the next 39577
															// entry: with the match at 100 and the line end at
															// 140, 13 characters are read. The whole header
															// line, made of the 41166 entry, the value and the
															// 39577 entry, is then removed from the body.
															pos = plainBody.IndexOf(StringTable.Get(41113));
															if (pos != -1)
															{
																int lineEnd = plainBody.IndexOf(StringTable.Get(39577), pos);
																if (lineEnd != -1)
																{
																	plainEncoding = plainBody.Substring(pos + 27, lineEnd - pos - 27);
																	plainBody = plainBody.Replace(StringTable.Get(41166) + plainEncoding + StringTable.Get(39577), "");
																	// The comparison uses the lower-cased encoding. If
																	// decoding fails, the exception is thrown before
																	// plainBody is reassigned, so the trimmed text stays
																	// and the item's outer catch ends work on this item.
																	if (plainEncoding.ToLower().IndexOf(StringTable.Get(41221)) != -1)
																	{
																		byte[] decoded = Convert.FromBase64String(plainBody);
																		plainBody = Encoding.UTF8.GetString(decoded);
																	}
																}
															}
															// A body whose part names no transfer encoding is
															// tried as base64. Text that is not base64 throws,
															// and the body stays as it was.
															if (plainEncoding.Length == 0)
															{
																try
																{
																	byte[] decoded = Convert.FromBase64String(plainBody);
																	plainBody = Encoding.UTF8.GetString(decoded);
																}
																catch
																{
																}
															}
														}
													}
													else if (mimePart.IndexOf(StringTable.Get(41234)) != -1)
													{
														// The HTML part goes through the same header and
														// decoding steps into htmlBody and htmlEncoding.
														// htmlEncoding also decides later whether
														// DecodeHtmlBody runs.
														htmlBody = mimePart;
														htmlBody = htmlBody.Replace(StringTable.Get(41255), "");
														if (htmlBody.IndexOf(StringTable.Get(41096)) != -1)
														{
															pos = htmlBody.IndexOf(StringTable.Get(41096));
															pos = htmlBody.IndexOf(quote, pos);
															pos = htmlBody.IndexOf(quote, pos + 1);
															if (pos != -1)
															{
																htmlBody = htmlBody.Substring(pos + 1);
															}
															pos = htmlBody.IndexOf(StringTable.Get(41113));
															if (pos != -1)
															{
																int lineEnd = htmlBody.IndexOf(StringTable.Get(39577), pos);
																if (lineEnd != -1)
																{
																	htmlEncoding = htmlBody.Substring(pos + 27, lineEnd - pos - 27);
																	htmlBody = htmlBody.Replace(StringTable.Get(41166) + htmlEncoding + StringTable.Get(39577), "");
																	if (htmlEncoding.ToLower().IndexOf(StringTable.Get(41221)) != -1)
																	{
																		byte[] decoded = Convert.FromBase64String(htmlBody);
																		htmlBody = Encoding.UTF8.GetString(decoded);
																	}
																}
															}
															if (htmlEncoding.Length == 0)
															{
																try
																{
																	byte[] decoded = Convert.FromBase64String(htmlBody);
																	htmlBody = Encoding.UTF8.GetString(decoded);
																}
																catch
																{
																}
															}
														}
													}
												}
											}
										}
									}
									catch
									{
									}
								}
								else if (itemXml.IndexOf(StringTable.Get(40565)) != -1)
								{
									// A message attachment is extracted and written the same way
									// as a calendar attachment. Its path goes only into
									// savedFiles, which the message builder attaches after the
									// walk.
									try
									{
										string fileName = string.Empty;
										int start = itemXml.IndexOf(StringTable.Get(40565));
										if (start != -1)
										{
											try
											{
												string rest = itemXml.Substring(start + 15);
												int pos = rest.IndexOf(StringTable.Get(40602));
												if (pos != -1)
												{
													int end = rest.IndexOf(quote, pos + 7);
													if (end != -1)
													{
														fileName = rest.Substring(pos + 6, end - pos - 6);
													}
												}
											}
											catch
											{
											}
										}
										start = itemXml.IndexOf(StringTable.Get(40652));
										if (start != -1 && fileName.Length > 0)
										{
											try
											{
												start = itemXml.IndexOf(StringTable.Get(24426), start);
												int end = itemXml.IndexOf(StringTable.Get(40671), start);
												if (end != -1)
												{
													string encoded = itemXml.Substring(start + 2, end - start - 1 - 2);
													bool isDoubleEncoded = false;
													if (itemXml.IndexOf(StringTable.Get(40694)) != -1)
													{
														isDoubleEncoded = true;
													}
													byte[] data = Convert.FromBase64String(encoded);
													if (isDoubleEncoded)
													{
														int namePos = mimeText.IndexOf(fileName);
														if (namePos != -1)
														{
															int headerStart = mimeText.LastIndexOf(StringTable.Get(40729), namePos);
															if (headerStart != -1)
															{
																int headerEnd = mimeText.IndexOf(StringTable.Get(39577), headerStart);
																if (headerEnd != -1)
																{
																	string headerName = mimeText.Substring(headerStart, headerEnd - headerStart);
																	headerName = headerName.Replace(StringTable.Get(40752), "");
																	headerName = headerName.Replace(StringTable.Get(24401), "");
																	headerName = headerName.Replace(StringTable.Get(24426), "");
																	if (headerName.Length > 0)
																	{
																		fileName = headerName;
																	}
																}
															}
														}
														string innerText = Encoding.UTF8.GetString(data);
														byte[] innerData = Convert.FromBase64String(innerText);
														string filePath = sOutFolderPath + fileName;
														if (StaysInFolder(sOutFolderPath, filePath))
														{
															if (File.Exists(filePath))
															{
																File.Delete(filePath);
															}
															using (BinaryWriter binaryWriter = new BinaryWriter(File.Create(filePath)))
															{
																binaryWriter.Write(innerData);
															}
															savedFiles.Add(filePath);
														}
													}
													else
													{
														string filePath = sOutFolderPath + fileName;
														if (StaysInFolder(sOutFolderPath, filePath))
														{
															if (File.Exists(filePath))
															{
																File.Delete(filePath);
															}
															using (BinaryWriter binaryWriter = new BinaryWriter(File.Create(filePath)))
															{
																binaryWriter.Write(data);
															}
															savedFiles.Add(filePath);
														}
													}
												}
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
							}
							// The tag text is built from the reader's current name. When
							// ReadOuterXml has consumed the element, the reader is already on the
							// following node, so the name used is that node's name.
							currentTag = StringTable.Get(24401) + xmlReader.Name + StringTable.Get(24426);
							if (xmlReader.NodeType == XmlNodeType.EndElement)
							{
								currentTag = StringTable.Get(41304) + xmlReader.Name + StringTable.Get(24426);
							}
							break;
						}
						case XmlNodeType.Text:
							// A text node's value goes to the local chosen by currentTag. Several
							// branches also log a line that lists the attachment paths saved so
							// far.
							if (currentTag == StringTable.Get(41309))
							{
								messageId = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41324) + string.Join(", ", savedFiles) + StringTable.Get(18017), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41327))
							{
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41324) + string.Join(", ", savedFiles) + StringTable.Get(18017), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41390))
							{
								subject = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41324) + string.Join(", ", savedFiles) + StringTable.Get(18017), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41409))
							{
								appendedText = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41324) + string.Join(", ", savedFiles) + StringTable.Get(18017), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41442))
							{
								dateText = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(39924), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41461))
							{
								plainBody = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41480), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41493))
							{
								// recordValue is written into the contact output near its end,
								// even when it is empty.
								recordValue = xmlReader.Value;
								columnValues6.Add(recordValue);
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(39924), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41514))
							{
								plainBody = xmlReader.Value;
								columnValues7.Add(plainBody);
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41533), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41552))
							{
								string item = xmlReader.Value;
								columnValues8.Add(item);
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41585), true);
								}
								catch
								{
								}
							}
							else if (currentTag == StringTable.Get(41618))
							{
								otherValue1 = xmlReader.Value;
							}
							else if (currentTag == StringTable.Get(41663))
							{
								otherValue2 = xmlReader.Value;
								try
								{
									txtLog_AppendText(StringTable.Get(39757) + StringTable.Get(41706), true);
								}
								catch
								{
								}
							}
							break;
						case XmlNodeType.EndElement:
							currentTag = StringTable.Get(41304) + xmlReader.Name + StringTable.Get(24426);
							// Which closing tag ends the walk depends on useColumnValues: one
							// entry applies when it is true, the other when it is false.
							if ((currentTag == StringTable.Get(41733) && useColumnValues) || (currentTag == StringTable.Get(41764) && !useColumnValues))
							{
								stopParsing = true;
							}
							break;
						}
					}
					catch
					{
					}
					// After a node is handled, control returns to the loop condition. The break
					// below is reached only when a cancel flag or stopParsing was set.
					continue;
				}
				break;
			}
			// After the walk exactly one output is written, chosen in the same order as field
			// parsing: contact first, then calendar, then message.
			if (bSaveContact)
			{
				try
				{
					string unsetField01 = string.Empty;
					string unsetField02 = string.Empty;
					string unsetField03 = string.Empty;
					string unsetField04 = string.Empty;
					string unsetField05 = string.Empty;
					string unsetField06 = string.Empty;
					string unsetField07 = string.Empty;
					string unsetField08 = string.Empty;
					string unsetField09 = string.Empty;
					string unsetField10 = string.Empty;
					string unsetField11 = string.Empty;
					string unsetField12 = string.Empty;
					string unsetField13 = string.Empty;
					string unsetField14 = string.Empty;
					// The contact text is built line by line, each line made of a prefix entry,
					// the value and a 39577 entry. Optional lines appear only when their value is
					// not empty, and the two opening lines and the closing entry are fixed.
					string output = StringTable.Get(41785);
					output += StringTable.Get(39577);
					output += StringTable.Get(41808);
					output += StringTable.Get(39577);
					if (itemField10.Length == 0 && itemField08.Length == 0 && itemField09.Length == 0 && unsetField01.Length == 0 && itemField11.Length == 0 && unsetField02.Length > 0)
					{
						output += StringTable.Get(41831);
						output += unsetField02;
						output += StringTable.Get(24387);
						output += StringTable.Get(39577);
					}
					else
					{
						// This line joins the name parts with 24387 in the order itemField10,
						// itemField08, itemField09, unsetField01, itemField11.
						output += StringTable.Get(41831);
						output += itemField10;
						output += StringTable.Get(24387);
						output += itemField08;
						output += StringTable.Get(24387);
						output += itemField09;
						output += StringTable.Get(24387);
						output += unsetField01;
						output += StringTable.Get(24387);
						output += itemField11;
						output += StringTable.Get(39577);
					}
					// This line lists the same name parts in a different order, joined with 23450
					// instead of 24387.
					output += StringTable.Get(41836);
					output += unsetField01;
					output += StringTable.Get(23450);
					output += itemField08;
					output += StringTable.Get(23450);
					output += itemField09;
					output += StringTable.Get(23450);
					output += itemField10;
					output += StringTable.Get(23450);
					output += itemField11;
					output += StringTable.Get(39577);
					if (unsetField05.Length > 0)
					{
						output += StringTable.Get(41843);
						output += unsetField05;
						if (itemField12.Length > 0)
						{
							output += StringTable.Get(24387);
							output += itemField12;
						}
						output += StringTable.Get(39577);
					}
					if (itemField24.Length > 0)
					{
						output += StringTable.Get(41852);
						output += itemField24;
						output += StringTable.Get(39577);
					}
					if (itemField03.Length > 0)
					{
						output += StringTable.Get(41865);
						output += itemField03;
						output += StringTable.Get(39577);
					}
					if (itemField04.Length > 0)
					{
						output += StringTable.Get(41896);
						output += itemField04;
						output += StringTable.Get(39577);
					}
					if (itemField05.Length > 0)
					{
						output += StringTable.Get(41923);
						output += itemField05;
						output += StringTable.Get(39577);
					}
					if (itemField25.Length > 0)
					{
						output += StringTable.Get(41954);
						output += itemField25;
						output += StringTable.Get(39577);
					}
					if (unsetField08.Length > 0)
					{
						output += StringTable.Get(41985);
						output += unsetField08;
						output += StringTable.Get(39577);
					}
					if (unsetField09.Length > 0)
					{
						output += StringTable.Get(42006);
						output += unsetField09;
						output += StringTable.Get(39577);
					}
					// Within each value, every 39577 entry is replaced with 23450 so the value
					// stays on one output line. The six parts are joined with 24387, and one more
					// 24387 follows the last part.
					if (unsetField12.Length > 0 || itemField19.Length > 0 || itemField22.Length > 0 || itemField20.Length > 0 || itemField18.Length > 0)
					{
						try
						{
							unsetField12 = unsetField12.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField22 = itemField22.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField19 = itemField19.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField20 = itemField20.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField21 = itemField21.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField18 = itemField18.Replace(StringTable.Get(39577), StringTable.Get(23450));
						}
						catch
						{
						}
						output += StringTable.Get(42023);
						output += unsetField12;
						output += StringTable.Get(24387);
						output += itemField22;
						output += StringTable.Get(24387);
						output += itemField19;
						output += StringTable.Get(24387);
						output += itemField21;
						output += StringTable.Get(24387);
						output += itemField20;
						output += StringTable.Get(24387);
						output += itemField18;
						output += StringTable.Get(24387);
						output += StringTable.Get(39577);
					}
					if (unsetField07.Length > 0 || itemField14.Length > 0 || itemField16.Length > 0 || itemField15.Length > 0 || itemField13.Length > 0)
					{
						try
						{
							unsetField07 = unsetField07.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField17 = itemField17.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField14 = itemField14.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField15 = itemField15.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField16 = itemField16.Replace(StringTable.Get(39577), StringTable.Get(23450));
							itemField13 = itemField13.Replace(StringTable.Get(39577), StringTable.Get(23450));
						}
						catch
						{
						}
						output += StringTable.Get(42054);
						output += unsetField07;
						output += StringTable.Get(24387);
						output += itemField17;
						output += StringTable.Get(24387);
						output += itemField14;
						output += StringTable.Get(24387);
						output += itemField16;
						output += StringTable.Get(24387);
						output += itemField15;
						output += StringTable.Get(24387);
						output += itemField13;
						output += StringTable.Get(24387);
						output += StringTable.Get(39577);
					}
					if (itemField23.Length > 0)
					{
						output += StringTable.Get(42075);
						output += itemField23;
						output += StringTable.Get(39577);
					}
					if (unsetField06.Length > 0)
					{
						output += StringTable.Get(42094);
						output += unsetField06;
						output += StringTable.Get(39577);
					}
					if (unsetField10.Length > 0)
					{
						output += StringTable.Get(42113);
						output += unsetField10;
						output += StringTable.Get(39577);
					}
					if (unsetField13.Length > 0)
					{
						output += StringTable.Get(42144);
						output += unsetField13;
						output += StringTable.Get(39577);
					}
					if (itemField07.Length > 0)
					{
						output += StringTable.Get(42163);
						output += itemField07;
						output += StringTable.Get(39577);
					}
					if (unsetField03.Length > 0)
					{
						output += StringTable.Get(42214);
						output += unsetField03;
						output += StringTable.Get(39577);
					}
					if (unsetField04.Length > 0)
					{
						output += StringTable.Get(42214);
						output += unsetField04;
						output += StringTable.Get(39577);
					}
					if (itemField26.Length > 0)
					{
						// Both the 39577 entry and the 42258 entry are replaced with a backslash
						// followed by 42255, so a multi-line note stays on one output line.
						char backslash = '\\';
						string escapedBreak = backslash + StringTable.Get(42255);
						itemField26 = itemField26.Replace(StringTable.Get(39577), escapedBreak);
						itemField26 = itemField26.Replace(StringTable.Get(42258), escapedBreak);
						output += StringTable.Get(42261);
						output += itemField26;
						output += StringTable.Get(39577);
					}
					if (unsetField11.Length > 0)
					{
						output += StringTable.Get(42366);
						output += unsetField11;
						output += StringTable.Get(39577);
					}
					if (unsetField14.Length > 0)
					{
						output += StringTable.Get(42389);
						output += unsetField14;
						output += StringTable.Get(39577);
					}
					if (itemField27.Length > 0)
					{
						output += StringTable.Get(42408);
						output += itemField27;
						output += StringTable.Get(39577);
					}
					if (itemField01.Length > 0)
					{
						output += StringTable.Get(42437);
						output += itemField01;
						output += StringTable.Get(39577);
					}
					output += StringTable.Get(42448);
					output += recordValue;
					output += StringTable.Get(39577);
					output += StringTable.Get(42457);
					output += StringTable.Get(39577);
					// Encoding.UTF8.GetBytes adds no byte order mark. WriteAllBytes creates the
					// file or replaces an existing one.
					byte[] bytes = Encoding.UTF8.GetBytes(output);
					File.WriteAllBytes(sPathOutputFile, bytes);
				}
				catch
				{
				}
			}
			else if (bSaveCalendar)
			{
				try
				{
					// In calendar mode, field items never reach the message subject branch, so the
					// title comes only from entrySubject.
					subject = entrySubject;
					DateTime today = DateTime.Today;
					DateTime todayWithTime = DateTime.Today;
					string unsetEntry01 = string.Empty;
					string unsetEntry02 = string.Empty;
					string unsetEntry03 = string.Empty;
					string unsetEntry04 = string.Empty;
					string unsetEntry05 = string.Empty;
					string unsetEntry06 = string.Empty;
					string unsetEntry07 = string.Empty;
					string unsetEntry08 = string.Empty;
					string unsetEntry09 = string.Empty;
					string unsetEntry10 = string.Empty;
					string unsetEntry11 = string.Empty;
					string unsetEntry12 = string.Empty;
					string unsetEntry13 = string.Empty;
					string unsetEntry14 = string.Empty;
					string unsetEntry15 = string.Empty;
					List<string> extraLines = new List<string>();
					if (unsetEntry07 == "" && unsetEntry15.Length > 0)
					{
						unsetEntry07 = unsetEntry15;
					}
					// The calendar text has four fixed opening lines, then start and end lines
					// when those dates were parsed, subject and description lines when not empty,
					// and two fixed closing entries.
					string output = StringTable.Get(42476);
					output += StringTable.Get(39577);
					output += StringTable.Get(41808);
					output += StringTable.Get(39577);
					output += StringTable.Get(42507);
					output += StringTable.Get(39577);
					output += StringTable.Get(42545);
					output += StringTable.Get(39577);
					// extraLines is checked against cancelSecondaryParsing on each line, so a stop
					// request cuts this list short.
					for (int index = 0; index < extraLines.Count; index++)
					{
						if (cancelSecondaryParsing)
						{
							break;
						}
						output += StringTable.Get(42570);
						output += extraLines[index];
						output += StringTable.Get(42595);
						output += extraLines[index];
						output += StringTable.Get(39577);
					}
					// startDate holds DateTime.ToString output in the current culture. It is
					// written only when the start marker was found and parsing succeeded.
					if (startDate.Length > 0)
					{
						if (unsetEntry07.Length > 0)
						{
							output += StringTable.Get(42632);
							output += unsetEntry07;
							output += StringTable.Get(38922);
							output += startDate;
						}
						else
						{
							output += StringTable.Get(42649);
							output += startDate;
						}
						output += StringTable.Get(39577);
					}
					if (endDate.Length > 0)
					{
						if (unsetEntry08.Length > 0)
						{
							// Only the date portion before the first space is kept here. The time
							// portion below keeps its leading space, so joining the two
							// gives a parseable date and time.
							string dayText = today.ToString();
							int pos = dayText.IndexOf(' ', 0);
							if (pos != -1)
							{
								dayText = dayText.Substring(0, pos);
							}
							string clockText = todayWithTime.ToString();
							pos = clockText.IndexOf(' ', 0);
							if (pos != -1)
							{
								clockText = clockText.Substring(pos, clockText.Length - pos);
							}
							string combined = dayText + clockText;
							todayWithTime = Convert.ToDateTime(combined);
							string datePart = "";
							string timePart = "";
							// The date comes from startDate up to 'T' and the time from
							// endDate starting at 'T'. This lets the end of an entry share the
							// start date. If startDate has no 'T', the date portion is empty.
							pos = startDate.IndexOf('T', 0);
							if (pos != -1)
							{
								datePart = startDate.Substring(0, pos);
							}
							timePart = endDate;
							pos = timePart.IndexOf('T', 0);
							if (pos != -1)
							{
								timePart = timePart.Remove(0, pos);
							}
							endDate = datePart + timePart;
						}
						// The end line uses its own prefix entries but otherwise mirrors the start
						// line.
						if (unsetEntry07.Length > 0)
						{
							output += StringTable.Get(42666);
							output += unsetEntry07;
							output += StringTable.Get(38922);
							output += endDate;
						}
						else
						{
							output += StringTable.Get(42679);
							output += endDate;
						}
						output += StringTable.Get(39577);
					}
					// An empty subject gives no subject line at all, rather than an empty one.
					if (subject.Length > 0)
					{
						output += StringTable.Get(42692);
						output += subject;
						output += StringTable.Get(39577);
					}
					if (entryBody.Length > 0)
					{
						output += StringTable.Get(42737);
						output += entryBody;
						output += StringTable.Get(39577);
					}
					if (unsetEntry02.Length > 0)
					{
						output += StringTable.Get(42790);
						output += unsetEntry02;
						output += StringTable.Get(39577);
					}
					if (unsetEntry01.Length > 0)
					{
						output += StringTable.Get(42837);
						output += unsetEntry01;
						output += StringTable.Get(39577);
					}
					if (unsetEntry03.Length > 0)
					{
						output += StringTable.Get(42886);
						output += unsetEntry03;
						output += StringTable.Get(39577);
					}
					if (unsetEntry04.Length > 0)
					{
						output += StringTable.Get(42905);
						if (unsetEntry04 == StringTable.Get(42968))
						{
							output += StringTable.Get(42971);
						}
						else if (unsetEntry04 == StringTable.Get(7556))
						{
							output += StringTable.Get(42980);
						}
						output += StringTable.Get(39577);
					}
					if (unsetEntry05.Length > 0)
					{
						output += StringTable.Get(42989);
						output += StringTable.Get(39577);
					}
					if (unsetEntry06.Length > 0)
					{
						output += StringTable.Get(43016);
						output += StringTable.Get(39577);
					}
					if (unsetEntry08.Length > 0)
					{
						output += StringTable.Get(43045);
						output += unsetEntry08;
						if (unsetEntry09.Length > 0)
						{
							output += StringTable.Get(43058);
							output += unsetEntry09;
						}
						if (unsetEntry10.Length > 0)
						{
							output += StringTable.Get(43073);
							output += unsetEntry10;
						}
						if (unsetEntry11.Length > 0)
						{
							output += StringTable.Get(43088);
							output += unsetEntry11;
						}
						if (unsetEntry12.Length > 0)
						{
							output += StringTable.Get(43109);
							output += unsetEntry12;
						}
						if (unsetEntry13.Length > 0)
						{
							output += StringTable.Get(43134);
							output += unsetEntry13;
						}
						if (unsetEntry14.Length > 0)
						{
							output += StringTable.Get(43153);
							output += unsetEntry14;
						}
						output += StringTable.Get(39577);
					}
					output += StringTable.Get(43168);
					output += StringTable.Get(39577);
					output += StringTable.Get(43189);
					output += StringTable.Get(39577);
					StreamWriter streamWriter = null;
					try
					{
						// Constructing the StreamWriter creates or overwrites the file, and Close
						// flushes the buffered text to disk.
						streamWriter = new StreamWriter(sPathOutputFile);
						streamWriter.Write(output);
						streamWriter.Write(StringTable.Get(39577), 2);
						streamWriter.Close();
					}
					catch
					{
						try
						{
							streamWriter.Write(output);
							streamWriter.Write(StringTable.Get(39577), 2);
						}
						catch
						{
						}
						streamWriter.Close();
					}
				}
				catch
				{
				}
			}
			else
			{
				// The message is assembled from the parsed values. Each property is set in its own
				// try, so an invalid value leaves only that property unset and the save still
				// runs.
				MailMessage mailMessage = new MailMessage();
				try
				{
					// Each of To, CC and Bcc gets at most one address, built from the whole
					// collected string. When MailAddress rejects the string, for example an empty
					// one, that list stays empty.
					mailMessage.To.Add(new MailAddress(toAddress, true));
				}
				catch
				{
				}
				try
				{
					mailMessage.CC.Add(new MailAddress(ccAddress, true));
				}
				catch
				{
				}
				try
				{
					mailMessage.Bcc.Add(new MailAddress(bccAddress, true));
				}
				catch
				{
				}
				try
				{
					// The sender is set only when a from value was found, so messages without one
					// keep the library's default sender.
					if (fromAddress.Length > 0)
					{
						mailMessage.From = new MailAddress(fromAddress, true);
					}
				}
				catch
				{
				}
				try
				{
					if (useColumnValues)
					{
						subject = columnValues8[0];
					}
					// A subject that starts with the 39577 entry loses its first two characters.
					if (subject.IndexOf(StringTable.Get(39577), 0) == 0)
					{
						subject = subject.Substring(2);
					}
					mailMessage.Subject = subject;
				}
				catch
				{
				}
				// Every path in savedFiles whose file still exists is added as an attachment. A
				// name written twice appears twice and attaches the same final file both times.
				if (savedFiles.Count > 0)
				{
					for (int j = 0; j < savedFiles.Count; j++)
					{
						try
						{
							if (File.Exists(savedFiles[j]))
							{
								mailMessage.Attachments.Add(new Aspose.Email.Attachment(savedFiles[j]));
							}
						}
						catch
						{
						}
					}
				}
				// The message id is set only when a value was found, whether from a field element
				// or from a text node.
				if (messageId.Length > 0)
				{
					if (useColumnValues)
					{
						messageId = columnValues8[0];
					}
					try
					{
						mailMessage.MessageId = messageId;
					}
					catch
					{
					}
				}
				for (int k = 0; k < replaceTo.Count; k++)
				{
					try
					{
						string replacement = string.Empty;
						try
						{
							if (replaceTo[k].LastIndexOf('.') != -1)
							{
								replacement = replaceTo[k];
							}
						}
						catch
						{
							replacement = string.Empty;
						}
						string original = string.Empty;
						try
						{
							original = replaceFrom[k];
						}
						catch
						{
						}
						if (original.Length > 0 && replacement.Length > 0)
						{
							plainBody = plainBody.Replace(original, replacement);
						}
					}
					catch
					{
					}
				}
				try
				{
					if (useColumnValues)
					{
						try
						{
							string csvText = StringTable.Get(43283);
							csvText += StringTable.Get(39577);
							for (int l = 0; l < columnValues1.Count; l++)
							{
								try
								{
									char quote = '"';
									char comma = ',';
									csvText += StringTable.Get(39577);
									try
									{
										csvText = csvText + quote + columnValues1[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues2[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues3[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues4[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues5[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues6[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues7[l] + quote + comma;
									}
									catch
									{
										csvText = csvText + quote + quote + comma;
									}
									try
									{
										csvText = csvText + quote + columnValues8[l] + quote;
									}
									catch
									{
										csvText = csvText + quote + quote;
									}
								}
								catch
								{
								}
							}
							plainBody = csvText;
							mailMessage.Body = plainBody;
						}
						catch
						{
						}
					}
					// A plain body that starts with the 39577 entry loses its first two
					// characters.
					if (plainBody.IndexOf(StringTable.Get(39577), 0) == 0)
					{
						plainBody = plainBody.Substring(2);
						mailMessage.Body = plainBody;
					}
					if (appendedText.Length > 0)
					{
						// The appended text goes after a separator line. A leading line break in it
						// is removed first.
						if (appendedText.IndexOf(StringTable.Get(39577), 0) == 0)
						{
							appendedText = appendedText.Substring(2);
						}
						// Two fixed entries go after the body, then a 39577 entry, then the
						// appended text.
						plainBody += StringTable.Get(43505) + StringTable.Get(43514);
						plainBody = plainBody + StringTable.Get(39577) + appendedText;
					}
				}
				catch
				{
				}
				try
				{
					// The HTML body is set before the plain body, and each is set only when its
					// text is not empty.
					if (htmlBody.Length > 0)
					{
						mailMessage.HtmlBody = htmlBody;
						// The HTML is passed through DecodeHtmlBody only when its transfer
						// encoding contains the 43539 entry. The decoded result replaces the HTML
						// body only if that call does not throw; otherwise the HTML set just above
						// stays.
						if (htmlEncoding.Length > 0 && htmlEncoding.ToLower().IndexOf(StringTable.Get(43539)) != -1)
						{
							try
							{
								htmlBody = DecodeHtmlBody(htmlBody, "");
								mailMessage.HtmlBody = htmlBody;
							}
							catch
							{
							}
						}
					}
					// This last assignment is what carries appendedText into the message, and it
					// overwrites the earlier Body assignments whenever plainBody is not empty.
					if (plainBody.Length > 0)
					{
						mailMessage.Body = plainBody;
					}
				}
				catch
				{
				}
				try
				{
					if (useColumnValues)
					{
						string columnDate = columnValues6[0];
						mailMessage.Date = Convert.ToDateTime(columnDate);
					}
					else
					{
						// The message date is parsed from dateText with the same split and
						// reformat steps as calendar dates. When the 38919 split entry is missing
						// or sits at position 0, Date is left unset, and a parse failure is caught
						// below.
						int pos = dateText.IndexOf(StringTable.Get(39315));
						if (pos > 0)
						{
							dateText = dateText.Substring(0, pos);
						}
						pos = dateText.IndexOf(StringTable.Get(38919));
						if (pos > 0)
						{
							string datePart = dateText.Substring(0, pos);
							if (datePart.Length == 8)
							{
								string year = datePart.Substring(0, 4);
								string month = datePart.Substring(4, 2);
								string day = datePart.Substring(6, 2);
								datePart = year + StringTable.Get(13580) + month + StringTable.Get(13580) + day;
							}
							string timePart = dateText.Substring(pos + 1);
							if (timePart.Length == 6)
							{
								string hour = timePart.Substring(0, 2);
								string minute = timePart.Substring(2, 2);
								string second = timePart.Substring(4, 2);
								timePart = hour + StringTable.Get(38922) + minute + StringTable.Get(38922) + second;
							}
							mailMessage.Date = Convert.ToDateTime(datePart + StringTable.Get(23450) + timePart);
						}
					}
				}
				catch
				{
				}
				try
				{
					mailMessage.IsDraft = false;
					// The message is saved in Unicode Outlook message format, with
					// PreserveOriginalDates set so the save keeps the message's dates. If the save
					// fails, no file is written, and a later step that loads this file throws and
					// is caught there.
					MsgSaveOptions saveOptions = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode)
					{
						PreserveOriginalDates = true
					};
					mailMessage.Save(sPathOutputFile, saveOptions);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Starts the conversion of the grid's mailboxes on a worker thread.
		/// </summary>
		private void btnConvert_Click(object sender, EventArgs e)
		{
			// Cell values are read here on the UI thread, and Convert.ToString turns a null cell
			// value into an empty string. The worker then works only on these copies.
			List<string[]> rows = new List<string[]>();
			foreach (DataGridViewRow row in lvLotusMailboxes.Rows)
			{
				rows.Add(new string[] { Convert.ToString(row.Cells[0].Value), Convert.ToString(row.Cells[1].Value) });
			}
			string sourceFolder = txtMailboxesPath.Text;
			string outputFolder = txtOutputFolder.Text;
			bool extractEmails = chkExtractEmails.Checked;
			// The control values are captured first so the worker never reads controls.
			// IsBackground lets the process exit without waiting for the thread.
			new Thread(() => ConvertMailboxes(rows, sourceFolder, outputFolder, extractEmails)) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Sets both cancel flags and returns at once. The worker sees cancelMainParsing between
		/// mailboxes and documents, and ParseNodes checks both flags at every node.
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e)
		{
			cancelMainParsing = true;
			cancelSecondaryParsing = true;
		}

		/// <summary>
		/// Converts each document of each mailbox's .dxl file, one ParseNodes call a document, into
		/// the folder named after the mailbox's account: a Person document into n.vcf, an
		/// Appointment into n.ics and any other into n.msg. With extractEmails set, the addresses
		/// found in each message are appended to EmailsFound.csv in the output folder.
		/// </summary>
		private void ConvertMailboxes(List<string[]> rows, string sourceFolder, string outputFolder, bool extractEmails)
		{
			// Clearing both flags at the start means a stop clicked while no conversion is running
			// does not cancel the next conversion.
			cancelMainParsing = false;
			cancelSecondaryParsing = false;
			// PrintConversionStatus receives -2 when no output folder is given and -1 when it
			// cannot be created. Otherwise it receives the converted count at the end.
			if (outputFolder.Length == 0)
			{
				PrintConversionStatus(-2);
				return;
			}
			try
			{
				Directory.CreateDirectory(outputFolder);
			}
			catch
			{
				PrintConversionStatus(-1);
				return;
			}
			if (extractEmails)
			{
				// Only the in-memory list is cleared. EmailsFound.csv is appended to, so rows from
				// an earlier run stay in the file.
				strEmailsFound.Clear();
			}
			// Counts documents across all mailboxes, including documents whose output failed,
			// because ParseNodes handles its own errors.
			int converted = 0;
			foreach (string[] row in rows)
			{
				if (cancelMainParsing)
				{
					break;
				}
				try
				{
					strCurrentMailbox = row[0];
					// An account label has the form "name\n\taddress\r"; its address names the folder.
					string folderName = Path.GetFileNameWithoutExtension(row[0]);
					// With the label abc\n\tdef\r, start is 3, Substring(5) gives def\r and
					// TrimEnd gives def. A label without \n\t is used whole, and "Not Found" falls
					// back to the file name without its extension.
					if (row[1] != "Not Found")
					{
						int start = row[1].IndexOf("\n\t");
						folderName = start == -1 ? row[1] : row[1].Substring(start + 2).TrimEnd('\r');
					}
					NormalizeEncodedText(ref folderName);
					// The trailing separator is needed because ParseNodes appends attachment names
					// straight onto this path.
					string folderPath = Path.Combine(outputFolder, folderName) + Path.DirectorySeparatorChar;
					Directory.CreateDirectory(folderPath);
					XmlDocument dxl = new XmlDocument();
					// Keeping whitespace lets each document's OuterXml carry its text exactly as
					// loaded. With a null XmlResolver the loader does not fetch external resources
					// that the file refers to.
					dxl.PreserveWhitespace = true;
					dxl.XmlResolver = null;
					dxl.Load(Path.Combine(sourceFolder, row[0]));
					XmlNodeList documents = dxl.GetElementsByTagName("document");
					// PrintTransProgress(n) counts the documents of this mailbox, so the bar spans them alone.
					int maximum = Math.Max(1, documents.Count);
					// Invoke runs the update on the UI thread and blocks the worker until it
					// finishes. Math.Max keeps the maximum at 1 or more when a mailbox has no
					// documents.
					Invoke((MethodInvoker)delegate { progressBarMainProcess.Maximum = maximum; });
					for (int n = 1; n <= documents.Count && !cancelMainParsing; n++)
					{
						// A missing form attribute gives an empty string, and that document
						// becomes a message.
						string form = ((XmlElement)documents[n - 1]).GetAttribute("form");
						bool isContact = form == "Person";
						bool isCalendar = form == "Appointment";
						// n starts at 1 and counts every document in the mailbox, so names such as
						// 1.msg and 2.vcf stay unique within the folder. A rerun overwrites files
						// with the same names.
						string outputPath = folderPath + n + (isContact ? ".vcf" : isCalendar ? ".ics" : ".msg");
						PrintConsole(outputPath, false);
						// Each document is parsed from its own serialized XML, so the reader ends
						// at that document's end. The reader is closed after ParseNodes returns.
						XmlTextReader reader = new XmlTextReader(new StringReader(documents[n - 1].OuterXml));
						bool hasAttachment = false;
						List<string> attachments = new List<string>();
						ParseNodes(ref reader, outputPath, folderPath, isContact, isCalendar, ref hasAttachment, ref attachments);
						reader.Close();
						converted++;
						PrintTransProgress(n);
						if (isCalendar && hasAttachment)
						{
							txtLog_AppendText("Attachments: " + string.Join(", ", attachments), true);
						}
						// Address extraction runs only for .msg outputs and loads the saved file
						// twice, as a MapiMessage and as a MailMessage. A missing or unreadable
						// file throws, and that document gets no CSV row.
						if (extractEmails && !isContact && !isCalendar)
						{
							try
							{
								string found = GetEmailsFoundRow(Aspose.Email.Mapi.MapiMessage.FromFile(outputPath), MailMessage.Load(outputPath), row[0]);
								if (found.Length > 0)
								{
									File.AppendAllText(Path.Combine(outputFolder, "EmailsFound.csv"), found + Environment.NewLine);
								}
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
			}
			PrintConsole("", true);
			PrintConversionStatus(converted);
		}

		/// <summary>
		/// Resolves both paths to full form and returns true only when the file's full path starts
		/// with the folder's full path, ignoring case.
		/// </summary>
		private static bool StaysInFolder(string folderPath, string filePath)
		{
			// The _ is appended so that GetDirectoryName returns the folder itself when folderPath
			// ends with a separator: out\a\ becomes out\a\_, then out\a, and the separator is
			// added back.
			string baseDir = Path.GetDirectoryName(Path.GetFullPath(folderPath + "_")) ?? string.Empty;
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			// For the folder out\a\, the file out\a\x.bin resolves inside and passes, while
			// out\a\..\b.txt resolves to out\b.txt and fails, because the comparison uses resolved
			// paths.
			return Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}
	}
}
