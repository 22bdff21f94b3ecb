/*
 * Edits one stored property, a webhook URL plus a set of chosen event names, kept as a two-line
 * text value and written through the data source held by the base class. Initialize parses a
 * stored value into the text box and checked list. Apply and OK rebuild the value from the
 * controls, validate it and pass it to SetSecRMMProperty. Test is enabled whenever the trimmed URL
 * is non-empty; inside the MMC it runs a command script through cmd.exe, waits for it, and shows
 * the text file the script leaves behind.
 */
using System;
using System.Collections.Generic;
using Microsoft.ConfigurationManagement;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Forms;
using System.DirectoryServices;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Privoria.ManagementConsole.SecRMM
    {
    public class FormForSecRMMTeams : SecRMMFormBaseClass
        {
		/// <summary>
		/// Property name passed to SetSecRMMProperty on every save.
		/// </summary>
		private const string m_stringPropertyName="SendToTeams";
		private System.ComponentModel.IContainer components;
		private CheckedListBox checkedListBoxSecRMMEvents;
		private Label labelEditMode;
		private Button buttonApply;
		private Button buttonTest;
		private Button buttonClear;
		private Button buttonCancel;
		private Button buttonOK;
		private Label label1;
		private TextBox textBoxWebhookURL;
		private Label labelStatusMessage;
        private Label labelCloud;

        /// <summary>
        /// Controls are built before the data source is stored; Initialize then loads a value into
        /// them.
        /// </summary>
        public FormForSecRMMTeams(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
            {
			InitializeComponent();
			m_SecRMMPropertiesBaseDataSource=SecRMMPropertiesBaseDataSource_in;
            }

		public void Initialize(string stringSecRMMPropertyName_in,string stringSecRMMPropertyValue_in)
		    {
			SetLabelEditModeText(labelEditMode);

            labelStatusMessage.Text="";

			// Parse property value
			// Items are delimited by newline
			if((stringSecRMMPropertyValue_in!=null) && (stringSecRMMPropertyValue_in.Length!=0))
                {
				// Only "\n" is split on, so a "\r" before it stays at the end of the URL text.
				string[] stringArray=stringSecRMMPropertyValue_in.Split(new string[]{"\n"},StringSplitOptions.None);

				// Init list index
				int iListIndex=0;

				try
				{
				// Get URI
				// Check the array bounds						
				if(iListIndex<stringArray.Length)
                    {
					textBoxWebhookURL.Text=stringArray[iListIndex++];
                    }
				// Get SecRMM events
				// Check the array bounds						
				if(iListIndex<stringArray.Length)
					{
					string[] stringSecRMMEventsArray=stringArray[iListIndex++].Split(new string[]{","},StringSplitOptions.None);
					for(int iSecRMMEventIndex=0;iSecRMMEventIndex<stringSecRMMEventsArray.Length;iSecRMMEventIndex++)
						{
						for(int iListBoxIndex=0;iListBoxIndex<checkedListBoxSecRMMEvents.Items.Count;iListBoxIndex++)
							{
							if(checkedListBoxSecRMMEvents.Items[iListBoxIndex].ToString().Equals(stringSecRMMEventsArray[iSecRMMEventIndex].Trim(),StringComparison.CurrentCultureIgnoreCase))
								{
								checkedListBoxSecRMMEvents.SetItemChecked(iListBoxIndex,true);
								}
							}
						}
					}
				} // try

				catch(Exception exception)
				{
				// The index shows how far parsing got before the exception.
				System.Windows.Forms.MessageBox.Show(exception.Message+"\nIndex="+iListIndex);
				}

				} // if(...)

			// Sets Test from whatever URL was just loaded.
			CheckTestButton();
			}

		private void buttonApply_Click(object sender, EventArgs e)
        {
            // Apply is disabled only after a save returns 0, so a failed save leaves it clickable.
            if (UpdateSecRMMTeamsProperties()==0)
                {
                buttonApply.Enabled=false;
                }
            CheckTestButton();
        }

		/// <summary>
		/// True only when the URL text is exactly empty and nothing is checked. The loop stops at
		/// the first checked item, so iNumChecked is 0 or 1. A URL of only spaces counts as not
		/// cleared and is then rejected by validation.
		/// </summary>
		private bool AllValuesCleared()
            {
            int iNumChecked=0;
			for(int iListBoxIndex=0;iListBoxIndex<checkedListBoxSecRMMEvents.Items.Count;iListBoxIndex++)
				{
				if(checkedListBoxSecRMMEvents.GetItemCheckState(iListBoxIndex)==CheckState.Checked)
					{
                    iNumChecked++;
					break;
					}
				} // for
            return((textBoxWebhookURL.Text=="") &&
                   (iNumChecked==0));
            }

        private uint UpdateSecRMMTeamsProperties()
            {
            uint uiRetVal=0;
			string stringTeamsPropertyValue=null;
            bool boolValidationOK=true;
            if(!AllValuesCleared())
                {
                string stringWebhookURL=textBoxWebhookURL.Text.Trim();
                string stringSecRMMEvents=GetSecRMMEvents();
				if(ValidateValues(stringWebhookURL,stringSecRMMEvents,true))
					{
					stringTeamsPropertyValue+=stringWebhookURL;       // Already trimmed
					stringTeamsPropertyValue+="\n";
					stringTeamsPropertyValue+=GetSecRMMEvents();
					}
				else
					{
					boolValidationOK=false;
					}
				}	
			if(boolValidationOK)
				{
				uiRetVal=m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName,stringTeamsPropertyValue);
				}
			else
				{
				uiRetVal=1;
				}
            return(uiRetVal);
            }

		/// <summary>
		/// With boolSaving_in false only the URL is checked and nothing is shown, which is how
		/// CheckTestButton uses it. With true, a missing URL focuses the box and shows a message,
		/// and at least one event must also be checked.
		/// </summary>
		private bool ValidateValues(string stringWebhookURL_in,string stringSecRMMEvents_in,bool boolSaving_in)
			{
			bool boolRetVal=true;
            if((boolRetVal)&&(stringWebhookURL_in.Trim().Length==0))
				{
				if (boolSaving_in)
					{
					textBoxWebhookURL.Focus();
					System.Windows.Forms.MessageBox.Show("Please specify a Webhook URL.");
					}
				boolRetVal=false;
				}
			// Validate SecRMM events
			if(boolRetVal)
				{
				if((boolSaving_in)&&(stringSecRMMEvents_in.Trim().Length==0))
					{
					System.Windows.Forms.MessageBox.Show("Please select at least one secRMM event.");
					boolRetVal=false;
					}
				}
			return(boolRetVal);
			}

		/// <summary>
		/// Joins checked item texts in list order with commas and no spaces, e.g. ONLINE and
		/// LICENSING give "ONLINE,LICENSING"; returns "" when none are checked.
		/// </summary>
		private string GetSecRMMEvents()
			{
			string stringRetVal="";
			// Get SecRMM events
			for(int iIndex=0;iIndex<checkedListBoxSecRMMEvents.Items.Count;++iIndex)
				{
				if(checkedListBoxSecRMMEvents.GetItemCheckState(iIndex)==CheckState.Checked)
					{
					if(stringRetVal.Length!=0)
						{
						stringRetVal+=",";
						}
					stringRetVal+=checkedListBoxSecRMMEvents.Items[iIndex].ToString();
					}
				} // for
			return stringRetVal;
			}
		/// <summary>
		/// Nothing is saved here; the unchecking and text change enable Apply, and a later Apply or
		/// OK writes the null value.
		/// </summary>
		private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clear all controls
            textBoxWebhookURL.Text="";
			for(int iListBoxIndex=0;iListBoxIndex<checkedListBoxSecRMMEvents.Items.Count;iListBoxIndex++)
				{
				if(checkedListBoxSecRMMEvents.GetItemCheckState(iListBoxIndex)==CheckState.Checked)
					{
					checkedListBoxSecRMMEvents.SetItemChecked(iListBoxIndex,false);
					} // if
				} // for
			CheckTestButton();
        }

		/// <summary>
		/// Only the MMC host runs a test; SCCM and GPO hosts get a message, and if no host flag is
		/// set the click does nothing.
		/// </summary>
		private void buttonTestTeams_Click(object sender, EventArgs e)
			{
			if(m_boolIsSCCMConsoleExtension)
				{
				System.Windows.Forms.MessageBox.Show(
					"Sending a Teams test in the SCCM\n"+
					"console is not supported.\n"+
					"Please use the secRMM MMC.");
				return;
				}

			if(m_boolIsGPOEditor)
				{
				System.Windows.Forms.MessageBox.Show(
					"Sending a Teams test in the GPO\n"+
					"editor is not supported.\n"+
					"Please use the secRMM MMC.");
				return;
				}

			if(m_boolIsMMC)
				{
				// Client side validation
				bool boolValidationOK=true;
				if(textBoxWebhookURL.Text.Trim().Length==0)
					{
					System.Windows.Forms.MessageBox.Show("Please specify a 'Webhook URL'.");
					boolValidationOK=false;
				}
				// Perform test
				if(boolValidationOK)
					{
					PerformTest();
					}
				} // if(m_boolIsMMC)
			}

		/// <summary>
		/// Looks for the script under the install directory's AdminUtils\Azure\Teams folder,
		/// checking each level so the message names the first missing folder.
		/// </summary>
		private void PerformTest()
            {
			string stringSecRMMInstallationDirectory=secRMMInstallationDirectory;
			string stringErrorCaption="Teams Test";
			if(Directory.Exists(stringSecRMMInstallationDirectory))
                {
				string stringAdminUtilsDirectory=stringSecRMMInstallationDirectory+"\\AdminUtils\\";				
				if(Directory.Exists(stringAdminUtilsDirectory))
                    {
					stringAdminUtilsDirectory+="Azure\\Teams\\";
					if(Directory.Exists(stringAdminUtilsDirectory))
                        {
						string stringOutputFileName=stringAdminUtilsDirectory+"secRMMTeamsTest.txt";						
						// Clear residual file contents
						if(System.IO.File.Exists(stringOutputFileName))
							{
							// Removing an old result first means a result shown afterwards comes
							// from this run.
							System.IO.File.Delete(stringOutputFileName);
							}
						// Check script
						string stringScript=stringAdminUtilsDirectory+"secRMMAzureTeams.cmd";
						if (System.IO.File.Exists(stringScript))
							{
							try
                            {
							ProcessStartInfo processStartInfo = new ProcessStartInfo();
							string stringTestParameters=GetTestParameters();
							// /c makes cmd run the quoted script path with the test parameters and
							// then exit.
							string stringArguments=" /c \""+stringScript+"\" "+stringTestParameters;
							processStartInfo.CreateNoWindow = true;
							processStartInfo.UseShellExecute = false;
							processStartInfo.RedirectStandardOutput = false;
							processStartInfo.FileName = "cmd.exe";
							processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
							processStartInfo.Arguments=stringArguments;						
							using(Process process=new Process())
								{
								process.StartInfo=processStartInfo;
								labelStatusMessage.Text="Test in progress, please wait...";
								Cursor.Current = Cursors.WaitCursor;
								process.Start();
								// Waits in 20-second slices until the process ends; there is no
								// overall time limit, and the UI thread is blocked meanwhile.
								do
									{
									if(!process.HasExited)
										{
										process.Refresh();
										}
									}
								while(process.WaitForExit(20000)==false);
								}
							// Stays null if the script wrote no output file, which selects the
							// error message below.
							string stringResults=null;
							if(System.IO.File.Exists(stringOutputFileName))
								{
								stringResults=System.IO.File.ReadAllText(stringOutputFileName);
								System.IO.File.Delete(stringOutputFileName);
								}
							if(stringResults!=null)
								{
								System.Windows.Forms.MessageBox.Show(stringResults,stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
								}
							else
								{
								System.Windows.Forms.MessageBox.Show("Error, could not get test results",stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
								}
							} // try
                        catch(Exception exception)
                            {
							System.Windows.Forms.MessageBox.Show("Error\n"+exception.Message, stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
                            }
						finally
							{
							// Runs whether the test succeeded or threw, so the status text and
							// cursor are always restored.
							labelStatusMessage.Text="";
							Cursor.Current = Cursors.Default;
							}
							} // if
						else
                            {
							System.Windows.Forms.MessageBox.Show(stringScript+" not found.",stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
                            }
                        } // if
                    else
                        {
						System.Windows.Forms.MessageBox.Show(stringAdminUtilsDirectory+" not found.",stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
                        }
                    } // if
                else
                    {
					System.Windows.Forms.MessageBox.Show(stringAdminUtilsDirectory+" not found.",stringErrorCaption,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
                    }
                } // if
            else
                {
				System.Windows.Forms.MessageBox.Show(stringSecRMMInstallationDirectory+" not found.");
                }            
            }

			/// <summary>
			/// Builds "SendTest -1 -1 &lt;URL&gt;", where the two -1 counts mark a test send and
			/// the URL is caret-escaped.
			/// </summary>
			private string GetTestParameters()
				{
				string stringRetVal="";
				string stringTestParms="";
				// Pass additional parameters to the script
				stringTestParms=stringRetVal;
				// Command
                stringTestParms+="SendTest";
				// Number of succeeded events
				stringTestParms+=" "; // Param delimiter
				stringTestParms+="-1"; // Succeeded; -1 indicates test
				// Number of failed events
				stringTestParms+=" "; // Param delimiter
				stringTestParms+="-1"; // Failed; -1 indicates test
				// Webhook URL, command interpreter metacharacters escaped
				stringTestParms+=" "; // Param delimiter
				stringTestParms+=EscapeCommandArgument(textBoxWebhookURL.Text.Trim());
				stringRetVal+=stringTestParms;
				return stringRetVal;
				}

			/// <summary>
			/// Puts a caret before each of ^ &amp; | &lt; &gt; ( and " so cmd takes them literally,
			/// e.g. "a&amp;b" becomes "a^&amp;b". Null or empty input is returned as is.
			/// </summary>
			private static string EscapeCommandArgument(string stringValue_in)
				{
				if(string.IsNullOrEmpty(stringValue_in))
					{
					return stringValue_in;
					}
				return Regex.Replace(stringValue_in,"[\\^&|<>()\"]","^$0");
				}
			
		private void buttonOK_Click(object sender, EventArgs e)
        {
            // A disabled Apply means nothing changed since the last save, so OK closes without
            // writing.
            if(buttonApply.Enabled)
                {
                if(UpdateSecRMMTeamsProperties()!=0)
                    {
                    // None keeps the dialog open after a failed save.
                    DialogResult=System.Windows.Forms.DialogResult.None;
                    return;
                    }
                else
                    {
                    DialogResult=System.Windows.Forms.DialogResult.OK;
                    return;
                    }
                }
            DialogResult=System.Windows.Forms.DialogResult.OK;
        }

		private void buttonCancel_Click(object sender, EventArgs e)
        {
			// Closes without saving; earlier Apply saves are kept.
			Close();
        }

		private void textBoxWebhookURL_TextChanged(object sender, EventArgs e)
			{
			buttonApply.Enabled=true;
			CheckTestButton();
			}

		/// <summary>
		/// ItemCheck fires before the check state changes, so only Apply is touched here; Test
		/// depends on the URL alone.
		/// </summary>
		private void checkedListBoxSecRMMEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
			buttonApply.Enabled=true;
        }

		private void textBoxWebhook_Leave(object sender, EventArgs e)
			{
			CheckTestButton();
			}

		private void textBoxSharedKey_Leave(object sender, EventArgs e)
			{
			CheckTestButton();
			}

		/// <summary>
		/// Test is enabled exactly when the trimmed URL is non-empty.
		/// </summary>
		private void CheckTestButton()
			{
			string stringWebhookURL=textBoxWebhookURL.Text.Trim();
			string stringSecRMMEvents=GetSecRMMEvents();
			buttonTest.Enabled=ValidateValues(stringWebhookURL,stringSecRMMEvents,false);
			}

		/// <summary>
		/// Disposes the designer container before the base form's own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
            {
			if(disposing && (components!=null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
            }

		/// <summary>
		/// The list items added here are the only names Initialize can check and GetSecRMMEvents
		/// can save; Test is wired to buttonTestTeams_Click.
		/// </summary>
		private void InitializeComponent()
            {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMTeams));
			this.checkedListBoxSecRMMEvents = new System.Windows.Forms.CheckedListBox();
			this.labelEditMode = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonTest = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxWebhookURL = new System.Windows.Forms.TextBox();
			this.labelStatusMessage = new System.Windows.Forms.Label();
			this.labelCloud = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkedListBoxSecRMMEvents
			// 
			this.checkedListBoxSecRMMEvents.CheckOnClick = true;
			this.checkedListBoxSecRMMEvents.FormattingEnabled = true;
			this.checkedListBoxSecRMMEvents.Items.AddRange(new object[] {
            "ONLINE",
            "OFFLINE",
            "WRITE SUCCESS",
            "WRITE FAILURE",
            "ADMINISTRATION",
            "LICENSING",
            "EXTERNAL"});
			this.checkedListBoxSecRMMEvents.Location = new System.Drawing.Point(17, 71);
			this.checkedListBoxSecRMMEvents.Margin = new System.Windows.Forms.Padding(1);
			this.checkedListBoxSecRMMEvents.Name = "checkedListBoxSecRMMEvents";
			this.checkedListBoxSecRMMEvents.Size = new System.Drawing.Size(356, 79);
			this.checkedListBoxSecRMMEvents.TabIndex = 4;
			this.checkedListBoxSecRMMEvents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSecRMMEvents_ItemCheck);
			// 
			// labelEditMode
			// 
			this.labelEditMode.AutoSize = true;
			this.labelEditMode.Location = new System.Drawing.Point(15, 11);
			this.labelEditMode.Name = "labelEditMode";
			this.labelEditMode.Size = new System.Drawing.Size(35, 13);
			this.labelEditMode.TabIndex = 14;
			this.labelEditMode.Text = "label1";
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(68, 166);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(82, 23);
			this.buttonApply.TabIndex = 5;
			this.buttonApply.Text = "&Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonTest
			// 
			this.buttonTest.Location = new System.Drawing.Point(228, 166);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(82, 23);
			this.buttonTest.TabIndex = 7;
			this.buttonTest.Text = "Test";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Click += new System.EventHandler(this.buttonTestTeams_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new System.Drawing.Point(148, 166);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(82, 23);
			this.buttonClear.TabIndex = 6;
			this.buttonClear.Text = "Clear";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(197, 195);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(116, 195);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 137);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 13);
			this.label1.TabIndex = 5;
			// 
			// textBoxWebhookURL
			// 
			this.textBoxWebhookURL.Location = new System.Drawing.Point(98, 35);
			this.textBoxWebhookURL.Margin = new System.Windows.Forms.Padding(1);
			this.textBoxWebhookURL.Name = "textBoxWebhookURL";
			this.textBoxWebhookURL.Size = new System.Drawing.Size(275, 20);
			this.textBoxWebhookURL.TabIndex = 2;
			this.textBoxWebhookURL.TextChanged += new System.EventHandler(this.textBoxWebhookURL_TextChanged);
			this.textBoxWebhookURL.Leave += new System.EventHandler(this.textBoxWebhook_Leave);
			// 
			// labelStatusMessage
			// 
			this.labelStatusMessage.AutoSize = true;
			this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.labelStatusMessage.Location = new System.Drawing.Point(18, 225);
			this.labelStatusMessage.Name = "labelStatusMessage";
			this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
			this.labelStatusMessage.TabIndex = 29;
			this.labelStatusMessage.Text = "one, two three";
			// 
			// labelCloud
			// 
			this.labelCloud.AutoSize = true;
			this.labelCloud.Location = new System.Drawing.Point(17, 38);
			this.labelCloud.Name = "labelCloud";
			this.labelCloud.Size = new System.Drawing.Size(79, 13);
			this.labelCloud.TabIndex = 32;
			this.labelCloud.Text = "WebhookURL:";
			// 
			// FormForSecRMMTeams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 254);
			this.Controls.Add(this.labelCloud);
			this.Controls.Add(this.labelStatusMessage);
			this.Controls.Add(this.textBoxWebhookURL);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonTest);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelEditMode);
			this.Controls.Add(this.checkedListBoxSecRMMEvents);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(1);
			this.Name = "FormForSecRMMTeams";
			this.Text = "SecRMM Teams";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
    }
}
