using System;
using System.Windows.Forms;

namespace Phone_Disk
{
	/// <summary>
	/// Phone Disk Preferences
	/// </summary>
	internal class Preferences : System.Windows.Forms.Form
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox chkBx_RunPhoneDiskAtWindowsStart;
		private System.Windows.Forms.CheckBox ckShowMainScreen;
		private System.Windows.Forms.CheckBox ckReMount;
		private System.Windows.Forms.CheckBox chkBx_allowAFC2;
		private System.Windows.Forms.CheckBox chkbx_showHiddenFilesAndFolders;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preferences));
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.chkBx_RunPhoneDiskAtWindowsStart = new System.Windows.Forms.CheckBox();
			this.ckShowMainScreen = new System.Windows.Forms.CheckBox();
			this.ckReMount = new System.Windows.Forms.CheckBox();
			this.chkBx_allowAFC2 = new System.Windows.Forms.CheckBox();
			this.chkbx_showHiddenFilesAndFolders = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// chkBx_RunPhoneDiskAtWindowsStart
			// 
			resources.ApplyResources(this.chkBx_RunPhoneDiskAtWindowsStart, "chkBx_RunPhoneDiskAtWindowsStart");
			this.chkBx_RunPhoneDiskAtWindowsStart.Name = "chkBx_RunPhoneDiskAtWindowsStart";
			this.chkBx_RunPhoneDiskAtWindowsStart.UseVisualStyleBackColor = true;
			// 
			// ckShowMainScreen
			// 
			resources.ApplyResources(this.ckShowMainScreen, "ckShowMainScreen");
			this.ckShowMainScreen.Name = "ckShowMainScreen";
			this.ckShowMainScreen.UseVisualStyleBackColor = true;
			// 
			// ckReMount
			// 
			resources.ApplyResources(this.ckReMount, "ckReMount");
			this.ckReMount.Name = "ckReMount";
			this.ckReMount.UseVisualStyleBackColor = true;
			// 
			// chkBx_allowAFC2
			// 
			resources.ApplyResources(this.chkBx_allowAFC2, "chkBx_allowAFC2");
			this.chkBx_allowAFC2.Name = "chkBx_allowAFC2";
			this.chkBx_allowAFC2.UseVisualStyleBackColor = true;
			// 
			// chkbx_showHiddenFilesAndFolders
			// 
			resources.ApplyResources(this.chkbx_showHiddenFilesAndFolders, "chkbx_showHiddenFilesAndFolders");
			this.chkbx_showHiddenFilesAndFolders.Name = "chkbx_showHiddenFilesAndFolders";
			this.chkbx_showHiddenFilesAndFolders.UseVisualStyleBackColor = true;
			// 
			// Preferences
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkbx_showHiddenFilesAndFolders);
			this.Controls.Add(this.chkBx_allowAFC2);
			this.Controls.Add(this.ckReMount);
			this.Controls.Add(this.ckShowMainScreen);
			this.Controls.Add(this.chkBx_RunPhoneDiskAtWindowsStart);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Preferences";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public Preferences()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
			chkBx_RunPhoneDiskAtWindowsStart.Checked = (CheckAutorun());
			ckShowMainScreen.Checked = Phone_Disk.Properties.Settings.Default.showMainScreen;
			ckReMount.Checked = Phone_Disk.Properties.Settings.Default.reMountLastPoint;
			chkBx_allowAFC2.Checked = Phone_Disk.Properties.Settings.Default.useAFC2ifAvailable;
			chkbx_showHiddenFilesAndFolders.Checked = Phone_Disk.Properties.Settings.Default.showHiddenFilesAndFolders;
			// Runs last, so the saved launchAtWindowsStart setting decides this box, not the
			// registry check above. That check still runs and may create the Run key.
			chkBx_RunPhoneDiskAtWindowsStart.Checked = Phone_Disk.Properties.Settings.Default.launchAtWindowsStart;
		}

		// Check if PhoneDisk is registered as a Windows startup program 
		#region function CheckAutorun

		/// <summary>
		/// Verifie dans le registre si l'autolancement de PhoneDisk est activé
		/// </summary>
		/// <returns>bool</returns>
		public static bool CheckAutorun()
		{

			// Get Run registry key 
			Microsoft.Win32.RegistryKey oReg =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey
				("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			if (oReg == null)
			{
				// Both CheckAutorun and Autorun create the Run key when it is missing, even when
				// only reading.
				oReg = Microsoft.Win32.Registry.CurrentUser.
					CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			}

			try
			{
				// Check registry key value and executable path equality 
				string sAutorunValue = (string)oReg.GetValue(Application.ProductName);
				// Needs an exact string match with the current executable path, so an entry left
				// by a copy in another folder reads as off.
				if (sAutorunValue == Application.ExecutablePath)
					return true;
			}
			catch (Exception ex)
			{
				// A value that is not a string fails the cast and lands here, giving false.
				Console.Error.WriteLine(ex.Message);
				return false;
			}
			finally
			{
				oReg.Close();
			}
			// Return FALSE otherwise 
			return false;
		}
		#endregion    

		#region function Autorun

		/// <summary>
		/// Enregistre ou supprime l'autolancement de PhoneDisk au démarrage de Windows
		/// </summary>
		/// <param name="enable">bool</param>
		/// <returns>bool</returns>
		public static bool Autorun(bool enable)
		{
			// Get Run registry key 
			Microsoft.Win32.RegistryKey oReg =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey
					("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);

			if (oReg == null)
			{
				// Create new one if doesn't exist 
				oReg = Microsoft.Win32.Registry.CurrentUser.
					CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			}

			try
			{
				// Process action: enable writes the actual path, 
				// disable removes the existing value 
				if (enable) oReg.SetValue(Application.ProductName, Application.ExecutablePath, Microsoft.Win32.RegistryValueKind.String);
				else
				{
					// The "" default covers a missing value, so ToString is never called on null,
					// and DeleteValue is only reached when the value exists.
					if (oReg.GetValue(Application.ProductName, "").ToString() != "") // Si la clé existe, on la supprime
					{
						oReg.DeleteValue(Application.ProductName, true);
					}
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
				return false;
			}
			finally
			{
				oReg.Close();
			}
			return true;
		}
		#endregion    

		#region hasAutorunEntry

		public static bool hasAutorunEntry()
		{
			Microsoft.Win32.RegistryKey oReg =
				Microsoft.Win32.Registry.CurrentUser.OpenSubKey
				("Software\\Microsoft\\Windows\\CurrentVersion\\Run", false);
			// Opened read-only and never created. Unlike CheckAutorun, any non-empty value counts,
			// whatever its path.
			if (oReg == null) return false;

			string value = (string)oReg.GetValue(Application.ProductName);
			oReg.Close();
			if (value == null) return false;

			if (value.Length == 0) return false;
			return true;
		}
		#endregion

		#region button1_Click

		/// <summary>
		/// Lors du clic sur le bouton OK, on sauvegarde les paramètres
		/// </summary>   
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button1_Click(object sender, EventArgs e)
		{
			// The return value is not used, and launchAtWindowsStart below stores the checkbox
			// state either way.
			Autorun(chkBx_RunPhoneDiskAtWindowsStart.Checked);
			Phone_Disk.Properties.Settings.Default.showMainScreen = ckShowMainScreen.Checked;
			Phone_Disk.Properties.Settings.Default.reMountLastPoint = ckReMount.Checked;
			Phone_Disk.Properties.Settings.Default.useAFC2ifAvailable = chkBx_allowAFC2.Checked;
			Phone_Disk.Properties.Settings.Default.launchAtWindowsStart = chkBx_RunPhoneDiskAtWindowsStart.Checked;
			Phone_Disk.Properties.Settings.Default.showHiddenFilesAndFolders = chkbx_showHiddenFilesAndFolders.Checked;
			// Only OK has a handler, so Cancel writes neither settings nor registry.
			Phone_Disk.Properties.Settings.Default.Save();
		}
		#endregion
	}
}
