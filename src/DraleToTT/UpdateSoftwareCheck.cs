/*
 * Downloads a JSON list of release entries from two fixed locations and shows a dialog with the
 * first entry's version and release notes. CheckForUpdate fetches both strings, then hands them in
 * turn to doUpdate. doUpdate records the check time in TimeTrackBL and opens the form through the
 * private constructor. The static usc field holds the dialog while it is shown, so an overlapping
 * check opens no second one and returns false. The constructor compares the entry with the running
 * assembly's version and saves a NewVersionAvailable setting when the entry is newer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace DraleTo.TT
{
  public class UpdateSoftwareCheck : Form
  {
    /// <summary>
    /// Non-null only between creating the dialog and disposing it in doUpdate.
    /// </summary>
    private static UpdateSoftwareCheck usc;
    public const string updateCheckURL   = "http://updates.example/wiki-scripts/images/Update.txt";
    public const string updateCheckURL2  = "http://dl.updates.example/tt/update.txt";
    public const string linkLabelDownloadURLText = "http://updates.example/wiki/Tiny_Tracker_Download";

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label labelNewVersionText;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxReleaseNotes;
    private System.Windows.Forms.LinkLabel linkLabelDownloadURL;
    private System.Windows.Forms.Label labelClickToDownloadMessage;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Label labelCurrentVersion;

    // Default constructor for VS designer.
    public UpdateSoftwareCheck()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Builds the dialog for one release entry; selecting (0, 0) leaves the caret at the start of
    /// the notes with nothing selected.
    /// </summary>
    private UpdateSoftwareCheck(UpdatedVersion update)
    {
      InitializeComponent();

      labelVersion.Text                     = update.Version;
      labelCurrentVersion.Text              = "Current Version: " + DraleTo.TT.Properties.Resources.ProductName + " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
      linkLabelDownloadURL.Text             = linkLabelDownloadURLText;
      textBoxReleaseNotes.Text              = update.ReleaseNotes;
      textBoxReleaseNotes.Select(0, 0);

      System.Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

      // if there is a new version, notify user
      if (update.Version != "" && currentVersion < new System.Version(update.Version))
      { 
        DraleTo.TT.Properties.Settings.Default.NewVersionAvailable = true;
        DraleTo.TT.Properties.Settings.Default.Save();
        labelNewVersionText.Text = "A new version of TinyTracker is available for download";
      }

    }

    /// <summary>
    /// Being async void, it returns to the caller at the first await, and the empty catch keeps
    /// failures from reaching it.
    /// </summary>
    public static async void CheckForUpdate(bool manuallyInvoked)
    {
      try
      {
        // Both locations are fetched one after the other before either is parsed, so the second
        // request is made even when the first succeeds.
        string updateData  = await GetUpdateString(updateCheckURL);
        string updateData2 = await GetUpdateString(updateCheckURL2, true);
        // The second location is used only when the first yields no parsable data; doUpdate
        // returns false when deserialization throws or returns null, which includes the empty
        // string GetUpdateString gives on any download failure. A manual check that fails at both
        // says so.
        if (!doUpdate(manuallyInvoked, updateData) && !doUpdate(manuallyInvoked, updateData2) && manuallyInvoked) { MessageBox.Show("The update check failed.", "Update check..."); }
      }
      catch (Exception e)
      {
      }
      return;
    }

    /// <summary>
    /// Gives the response body, or "" on any exception, including a non-success HTTP status. The
    /// User-Agent names which location was asked, such as ProductName + "_check_alt_/" + the
    /// four-part version.
    /// </summary>
    public static async System.Threading.Tasks.Task<string> GetUpdateString(string URL, bool altDownloadLocation = false)
    {

      string retVal = "";
      try
      {
        using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient() { DefaultRequestHeaders = { { "User-Agent", DraleTo.TT.Properties.Resources.ProductName + (altDownloadLocation ? "_check_alt_" : "_check_main_")  + "/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4) } } })
        {
          retVal = await client.GetStringAsync(URL);
        }
      }
      catch (Exception e)
      {
      }
      return retVal;
    }

    public static bool doUpdate(bool manuallyInvoked, string updateData)
    {
      // Set before parsing, so a check that fails still updates the timestamp.
      TimeTrackBL.lastTimeUpdateWasChecked = DateTime.Now;

      if (manuallyInvoked) { AutoClosingMessageBox.Show("Checking for updates...", "Update check...", 200); }

      bool retVal = false;

      try
      {
        System.Version currentVersion                                = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; 
        System.Web.Script.Serialization.JavaScriptSerializer jsonSer = new System.Web.Script.Serialization.JavaScriptSerializer();
        System.Collections.Generic.List<UpdatedVersion> versions     = jsonSer.Deserialize<System.Collections.Generic.List<UpdatedVersion>>(updateData);

        if (usc == null)
        {
          if (manuallyInvoked)                                                 // check was invoked manually and if so always display the info.
          {
            // An empty list makes FirstOrDefault return null, the constructor throws, and the
            // catch returns false.
            usc = new UpdateSoftwareCheck(versions.FirstOrDefault());
            usc.ShowDialog();
          } 
          else if (versions.Count() > 0 && versions.FirstOrDefault().Version != "" && currentVersion < new System.Version(versions.FirstOrDefault().Version))    // if automatically invoked show the window only if there is a new version out.
          {
            // A successful automatic check with no newer version shows nothing but still returns
            // true.
            usc = new UpdateSoftwareCheck(versions.FirstOrDefault());
            usc.ShowDialog();
          }

          // Disposed and reset after ShowDialog returns, so a later check can open a new window.
          if (usc != null) usc.Dispose();
          usc = null;
          // Stamped again after the dialog closes, which can be long after the first stamp.
          TimeTrackBL.lastTimeUpdateWasChecked = DateTime.Now;
          retVal = true;    // the update check was succesful
        }
      }
      catch (Exception e)
      {
      }
      return retVal;
    }

    private void linkLabelDownloadURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the constant, not whatever text the link label shows.
      System.Diagnostics.Process.Start(linkLabelDownloadURLText);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// buttonClose has DialogResult Cancel and is the CancelButton, so the button or Esc ends
    /// ShowDialog in doUpdate.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelNewVersionText         = new System.Windows.Forms.Label();
      this.labelVersion                = new System.Windows.Forms.Label();
      this.label1                      = new System.Windows.Forms.Label();
      this.textBoxReleaseNotes         = new System.Windows.Forms.TextBox();
      this.linkLabelDownloadURL        = new System.Windows.Forms.LinkLabel();
      this.labelClickToDownloadMessage = new System.Windows.Forms.Label();
      this.buttonClose                 = new System.Windows.Forms.Button();
      this.labelCurrentVersion         = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // labelNewVersionText
      // 
      this.labelNewVersionText.AutoSize = true;
      this.labelNewVersionText.Location = new System.Drawing.Point(12, 9);
      this.labelNewVersionText.Name     = "labelNewVersionText";
      this.labelNewVersionText.Size     = new System.Drawing.Size(280, 13);
      this.labelNewVersionText.TabIndex = 0;
      this.labelNewVersionText.Text     = "You are currently running the latest version of TinyTracker";
      // 
      // labelVersion
      // 
      this.labelVersion.AutoSize = true;
      this.labelVersion.Location = new System.Drawing.Point(12, 32);
      this.labelVersion.Name     = "labelVersion";
      this.labelVersion.Size     = new System.Drawing.Size(93, 13);
      this.labelVersion.TabIndex = 1;
      this.labelVersion.Text     = "X.X.XXXX.XXXXX";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 49);
      this.label1.Name     = "label1";
      this.label1.Size     = new System.Drawing.Size(78, 13);
      this.label1.TabIndex = 2;
      this.label1.Text     = "Release notes:";
      // 
      // textBoxReleaseNotes
      // 
      this.textBoxReleaseNotes.Anchor     = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                                            | System.Windows.Forms.AnchorStyles.Left) 
                                            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxReleaseNotes.Location   = new System.Drawing.Point(12, 65);
      this.textBoxReleaseNotes.Multiline  = true;
      this.textBoxReleaseNotes.Name       = "textBoxReleaseNotes";
      this.textBoxReleaseNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxReleaseNotes.Size       = new System.Drawing.Size(512, 329);
      this.textBoxReleaseNotes.TabIndex   = 3;
      // 
      // linkLabelDownloadURL
      // 
      this.linkLabelDownloadURL.Anchor   = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.linkLabelDownloadURL.AutoSize = true;
      this.linkLabelDownloadURL.Location = new System.Drawing.Point(194, 407);
      this.linkLabelDownloadURL.Name     = "linkLabelDownloadURL";
      this.linkLabelDownloadURL.Size     = new System.Drawing.Size(28, 13);
      this.linkLabelDownloadURL.TabIndex = 4;
      this.linkLabelDownloadURL.TabStop  = true;
      this.linkLabelDownloadURL.Text     = "XXX";
      this.linkLabelDownloadURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDownloadURL_LinkClicked);
      // 
      // labelClickToDownloadMessage
      // 
      this.labelClickToDownloadMessage.Anchor   = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelClickToDownloadMessage.AutoSize = true;
      this.labelClickToDownloadMessage.Location = new System.Drawing.Point(12, 407);
      this.labelClickToDownloadMessage.Name     = "labelClickToDownloadMessage";
      this.labelClickToDownloadMessage.Size     = new System.Drawing.Size(176, 13);
      this.labelClickToDownloadMessage.TabIndex = 5;
      this.labelClickToDownloadMessage.Text     = "Click here to visit the download site:";
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor                  = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonClose.DialogResult            = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Location                = new System.Drawing.Point(449, 429);
      this.buttonClose.Name                    = "buttonClose";
      this.buttonClose.Size                    = new System.Drawing.Size(75, 23);
      this.buttonClose.TabIndex                = 6;
      this.buttonClose.Text                    = "&Close";
      this.buttonClose.UseVisualStyleBackColor = true;
      // 
      // labelCurrentVersion
      // 
      this.labelCurrentVersion.Anchor   = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelCurrentVersion.AutoSize = true;
      this.labelCurrentVersion.Location = new System.Drawing.Point(12, 434);
      this.labelCurrentVersion.Name     = "labelCurrentVersion";
      this.labelCurrentVersion.Size     = new System.Drawing.Size(82, 13);
      this.labelCurrentVersion.TabIndex = 8;
      this.labelCurrentVersion.Text     = "Current Version:";
      // 
      // UpdateSoftwareCheck
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton        = this.buttonClose;
      this.ClientSize          = new System.Drawing.Size(536, 464);
      this.Controls.Add(this.labelCurrentVersion);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.labelClickToDownloadMessage);
      this.Controls.Add(this.linkLabelDownloadURL);
      this.Controls.Add(this.textBoxReleaseNotes);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labelVersion);
      this.Controls.Add(this.labelNewVersionText);
      this.FormBorderStyle     = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name                = "UpdateSoftwareCheck";
      this.Text                = "Check for Updates...";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }


  /// <summary>
  /// One element of the downloaded JSON array, matched by property name; only the first element is
  /// ever shown.
  /// </summary>
  public class UpdatedVersion
  {
    public string Version { get; set; }
    public string ReleaseNotes { get; set; }
  }
}
