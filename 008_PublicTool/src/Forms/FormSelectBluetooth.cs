/*
 * Lists nearby Bluetooth devices, lets the user pick one, pairs it to obtain a COM port, then
 * downloads and starts a matching driver installer. Searching and installing run on background
 * tasks, and every UI change, message box and the password dialog is routed back through
 * InvokeOnUi. flowLayoutPanel1 is cleared and refilled for each state: a waiting control while
 * searching, device tiles or a hint label afterwards, and a dimmed overlay during install. The
 * chosen tile lives in _lastClick and the last device list in _cachedDevices, so a failed install
 * can redraw it. On success the form closes with DialogResult.OK and leaves Com, ModelName and
 * InstallSucceeded for the caller, who must fill ModelInfoMap beforehand or the driver step fails.
 */
using MetroProgressBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using PublicTool.HeplerClass;
namespace PublicTool.Forms
{
	public class FormSelectBluetooth : FormBase.FormBase
	{
		/// <summary>
		/// Win32 message and command values that DragZone_MouseDown sends to start a window move.
		/// </summary>
		public const int WM_SYSCOMMAND = 274;

		public const int SC_MOVE = 61456;

		public const int HTCAPTION = 2;

		/// <summary>
		/// Created only in the Load handler when the platform supports Bluetooth; until then it is
		/// null, which ReSearch_Click checks.
		/// </summary>
		private PublicTool.HeplerClass.BluetoothHelperEx _bluetoothHelper;

		/// <summary>
		/// Highlighted device tile; null means nothing is selected, and Determine_Click then
		/// refuses to start.
		/// </summary>
		private BluetoothInformation _lastClick;

		private Panel _panelInstalling;

		private Label _installingLabel;

		private Panel panel1;

		private FlowLayoutPanel flowLayoutPanel1;

		private Panel panel2;

		private Progressbar progressbar1;

		private Label label1;

		private TableLayoutPanel tableLayoutPanel2;

		private Button ReSearch;

		private Button Determine;

		private Button Cancel;

		/// <summary>
		/// The native calls take the device address as the MAC string prefixed with "0x", as
		/// ConnectAndInstall builds it.
		/// </summary>
		[DllImport("BTCommLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool BTCommConnectCOM(string pstrAddress, string pszPin);

		[DllImport("BTCommLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void BTCommDisconnectCOM(string pstrAddress);

		[DllImport("BTCommLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void BTCommRemove(string pstrAddress);

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// Set only after a successful install, just before the form closes with OK.
		/// </summary>
		public bool InstallSucceeded { get; private set; }

		public Dictionary<string, Data> ModelInfoMap { get; set; }

		/// <summary>
		/// Set from the port lookup before the driver step, so it holds the port even when the
		/// driver install then fails.
		/// </summary>
		public string Com = "";

		/// <summary>
		/// Comes from ResolveModelName and may be overwritten by the download routine through its
		/// ref argument.
		/// </summary>
		public string ModelName = "";

		/// <summary>
		/// ShowDeviceList replaces a null list with an empty one, so this is never null.
		/// </summary>
		private List<string> _cachedDevices = new List<string>();

		private IContainer components = null;

		public FormSelectBluetooth()
		{
			InitializeComponent();
			// Must run before ShowSearchingState below, which sets _panelInstalling.Visible.
			InitializeOverlayControls();

			flowLayoutPanel1.AutoScroll = false;
			flowLayoutPanel1.HorizontalScroll.Maximum = 0;
			flowLayoutPanel1.VerticalScroll.Maximum = 0;
			flowLayoutPanel1.AutoScroll = true;

			ChangeLang();
			base.Title = MultiLingual.PublicLanguage._BluetoothInstallation;
			ShowSearchingState();
		}

		private void InitializeOverlayControls()
		{
			// Alpha 128 gives a half-transparent black layer over the whole of panel1.
			_panelInstalling = new Panel
			{
				Dock = DockStyle.Fill,
				BackColor = Color.FromArgb(128, 0, 0, 0),
				Visible = false
			};

			_installingLabel = new Label
			{
				Dock = DockStyle.Fill,
				ForeColor = Color.White,
				TextAlign = ContentAlignment.MiddleCenter,
				Font = new Font("Microsoft YaHei", 10F),
				Text = "安装中..."
			};

			_panelInstalling.Controls.Add(_installingLabel);
			panel1.Controls.Add(_panelInstalling);
			// Placed above the device list and the button row in z-order, so it covers them when
			// made visible.
			_panelInstalling.BringToFront();
		}

		private void CloseWindow_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void DragZone_MouseDown(object sender, MouseEventArgs e)
		{
			ReleaseCapture();
			// SC_MOVE plus HTCAPTION lets a mouse drag on this zone move the borderless window as
			// if its caption were dragged.
			SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
		}

		/// <summary>
		/// The device name is copied on the UI thread, the three buttons are disabled, and
		/// ConnectAndInstall runs on a task; its continuation re-enables the buttons and either
		/// closes with OK or redraws the cached list.
		/// </summary>
		private void Determine_Click(object sender, EventArgs e)
		{
			if (_lastClick == null)
			{
				MessageBox.Show("请先选择蓝牙设备", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			Determine.Enabled = false;
			ReSearch.Enabled = false;
			Cancel.Enabled = false;

			// Read here so the background task only touches this string, not the tile control.
			string deviceName = _lastClick.lblTitleOne;
			ShowInstallingState();

			Task.Factory.StartNew(delegate
			{
				bool success = ConnectAndInstall(deviceName);
				InvokeOnUi(delegate
				{
					_panelInstalling.Visible = false;
					Determine.Enabled = true;
					ReSearch.Enabled = true;
					Cancel.Enabled = true;

					if (success)
					{
						InstallSucceeded = true;
						base.DialogResult = DialogResult.OK;
						base.Close();
					}
					else
					{
						// ShowInstallingState removed the tiles, so the last search result is
						// drawn again.
						ShowDeviceList(_cachedDevices);
					}
				});
			});
		}

		/// <summary>
		/// Can be called from the worker task; the label text is set on the UI thread.
		/// </summary>
		private void UpdateInstallingStatus(string status)
		{
			InvokeOnUi(delegate
			{
				if (_installingLabel != null)
				{
					_installingLabel.Text = status;
				}
			});
		}

		/// <summary>
		/// Runs on the worker thread: look up the MAC, drop any old pairing, try a PIN-less
		/// connect, fall back to the helper, ask for a password if no port is known yet, then
		/// resolve the model and install. Every failure path shows a message and returns false;
		/// true comes only from InstallDriver.
		/// </summary>
		private bool ConnectAndInstall(string deviceName)
		{
			try
			{
				UpdateInstallingStatus("正在连接蓝牙...");

				string bluetoothDeviecMac = _bluetoothHelper.GetBluetoothDeviecMac(deviceName);
				// ResolveModelName uses the last four characters of the address, hence the
				// four-character minimum.
				if (string.IsNullOrEmpty(bluetoothDeviecMac) || bluetoothDeviecMac.Length < 4)
				{
					InvokeOnUi(delegate
					{
						MessageBox.Show("未获取到蓝牙设备地址，请重新搜索后再试。", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					});
					return false;
				}

				// 先断开并移除旧配对
				BTCommDisconnectCOM("0x" + bluetoothDeviecMac);
				BTCommRemove("0x" + bluetoothDeviecMac);

				string bluetoothDeviecCOMInfo = string.Empty;
				bool directConnectResult = BTCommConnectCOM("0x" + bluetoothDeviecMac, "");

				if (directConnectResult)
				{
					// 直接开启成功时，通过 API 获取 COM 信息
					bluetoothDeviecCOMInfo = BTHelper.QueryBTHPorts(bluetoothDeviecMac);
				}
				else
				{
					// 开启失败时，备用调用原来的获取端口方法
					bluetoothDeviecCOMInfo = _bluetoothHelper.GetBluetoothDeviecCOMInfo(deviceName, string.Empty);
				}

				// Both lookups without a PIN gave no port, so the user is asked for the pairing
				// password as a last try.
				if (string.IsNullOrEmpty(bluetoothDeviecCOMInfo))
				{
					UpdateInstallingStatus("请输入蓝牙配对密码...");
					// Blocks the worker until the dialog closes, because InvokeOnUi uses the
					// synchronous Invoke.
					string password = PromptPasswordOnUi();
					if (string.IsNullOrEmpty(password))
					{
						InvokeOnUi(delegate
						{
							MessageBox.Show("请输入蓝牙配对密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						});
						return false;
					}

					UpdateInstallingStatus("正在配对蓝牙...");
					bluetoothDeviecCOMInfo = _bluetoothHelper.GetBluetoothDeviecCOMInfo(deviceName, password);
				}

				if (string.IsNullOrEmpty(bluetoothDeviecCOMInfo))
				{
					InvokeOnUi(delegate
					{
						MessageBox.Show("蓝牙连接失败，无法获取 COM 口。", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					});
					return false;
				}

				Com = bluetoothDeviecCOMInfo;
				ModelName = ResolveModelName(deviceName, bluetoothDeviecMac);

				UpdateInstallingStatus("正在下载驱动...");
				return InstallDriver(ModelName, bluetoothDeviecCOMInfo);
			}
			catch (Exception ex)
			{
				InvokeOnUi(delegate
				{
					MessageBox.Show("蓝牙安装失败：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				});
				return false;
			}
		}

		/// <summary>
		/// Invoke waits for the delegate, so password is assigned before the return; a cancelled
		/// dialog yields the empty string.
		/// </summary>
		private string PromptPasswordOnUi()
		{
			string password = string.Empty;
			InvokeOnUi(delegate
			{
				using (FormEnterPassword form = new FormEnterPassword())
				{
					form.StartPosition = FormStartPosition.CenterParent;
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						password = form.Password;
					}
				}
			});
			return password;
		}

		/// <summary>
		/// Strips a "-" plus the MAC's last four characters from the name. Example: mac
		/// "001122AABB", deviceName "X1-AABB" gives "X1"; without that suffix the name comes back
		/// unchanged.
		/// </summary>
		private string ResolveModelName(string deviceName, string mac)
		{
			if (!string.IsNullOrEmpty(mac) && mac.Length >= 4)
			{
				string text = mac.Substring(mac.Length - 4);
				string value = "-" + text;
				if (deviceName.Contains(value))
				{
					return deviceName.Replace(value, string.Empty);
				}
			}

			return deviceName;
		}

		/// <summary>
		/// Picks the first usable source: a zip silent URL (Bluetooth install with a COM port,
		/// silent install without), else a zip wizard URL, else any non-empty wizard URL as an
		/// executable. If none applies, success stays false.
		/// </summary>
		private bool InstallDriver(string modelName, string com)
		{
			if (ModelInfoMap == null || ModelInfoMap.Count == 0)
			{
				InvokeOnUi(delegate
				{
					MessageBox.Show("未加载机型驱动信息，无法安装。", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				});
				return false;
			}

			Data foundData = TryGetMatchedModelData(modelName);
			if (foundData == null)
			{
				InvokeOnUi(delegate
				{
					MessageBox.Show("未找到匹配的蓝牙驱动机型。", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				});
				return false;
			}

			string silentAnnexUrl = foundData.silent_annex_url;
			string wizardUrl = foundData.cn_annex_url;
			string requestedModelName = modelName;
			bool success = false;

			if (HttpDown.IsZipDownloadUrl(silentAnnexUrl))
			{
				if (!string.IsNullOrEmpty(com))
				{
					// The routine may change the model name through ref; the result is copied into
					// ModelName.
					success = HttpDown.HttpDownloadBluetooth(silentAnnexUrl, com, ref requestedModelName);
					ModelName = requestedModelName;
				}
				else
				{
					success = HttpDown.HttpDownloadSilent(silentAnnexUrl, modelName);
				}
			}
			else if (HttpDown.IsZipDownloadUrl(wizardUrl))
			{
				UpdateInstallingStatus("正在解压并启动安装向导...");
				success = HttpDown.HttpDownloadDriverWizard(wizardUrl);
			}
			else if (!string.IsNullOrEmpty(wizardUrl))
			{
				UpdateInstallingStatus("正在下载并启动安装向导...");
				success = HttpDown.HttpDownloadExeWizard(wizardUrl);
			}

			if (success)
			{
				InvokeOnUi(delegate
				{
					MessageBox.Show("安装向导已启动，请在 DriverSetup 窗口中完成驱动安装。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				});
				return true;
			}

			InvokeOnUi(delegate
			{
				MessageBox.Show("驱动安装失败，请稍后重试。", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			});
			return false;
		}

        /// <summary>
        /// Walks the map in enumeration order and returns the first entry whose whole key, or any
        /// part of a key split on "、", normalises to the target. Example: key "A1、A2" matches "A
        /// 2"; no match gives null.
        /// </summary>
        private Data TryGetMatchedModelData(string modelName)
        {
            string normalizedTarget = NormalizeModelName(modelName);
            foreach (KeyValuePair<string, Data> item in ModelInfoMap)
            {
                if (NormalizeModelName(item.Key) == normalizedTarget)
                {
                    return item.Value;
                }

                if (item.Key.Contains("、"))
                {
                    string[] parts = item.Key.Split('、');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (NormalizeModelName(parts[i]) == normalizedTarget)
                        {
                            return item.Value;
                        }
                    }
                }
            }
            return null;
        }

		private static string NormalizeModelName(string model)
		{
			// Spaces and the two brand strings are removed, so "symeDex X 1" and "X1" compare
			// equal. A null model normalises to the empty string.
			return (model ?? string.Empty).Replace(" ", string.Empty).Replace("symeDex", string.Empty).Replace("DALNERIX", string.Empty);
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		/// <summary>
		/// Ignored until the Load handler has created the helper; clears the selection and restarts
		/// the search.
		/// </summary>
		private void ReSearch_Click(object sender, EventArgs e)
		{
			if (_bluetoothHelper == null) return;

			_lastClick = null;
			Determine.Enabled = true;
			BeginSearchBluetooth();
		}

		/// <summary>
		/// Without Bluetooth support the form closes and no helper is made; other exceptions are
		/// shown and the form stays open.
		/// </summary>
		private void FormSelectBluetooth_Load(object sender, EventArgs e)
		{
			try
			{
				if (!BTHelper.IsPlatformSupportBT())
				{
					MessageBox.Show("请确认电脑是否支持蓝牙连接", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					base.Close();
				}
				else
				{
					_bluetoothHelper = new PublicTool.HeplerClass.BluetoothHelperEx();
					BeginSearchBluetooth();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The waiting state appears at once on the UI thread; a failed search shows an empty list,
		/// then the error.
		/// </summary>
		private void BeginSearchBluetooth()
		{
			ShowSearchingState();
			Task.Factory.StartNew(delegate
			{
				try
				{
					List<string> devices = _bluetoothHelper.GetBluetoothDevice();
					InvokeOnUi(delegate
					{
						ShowDeviceList(devices);
					});
				}
				catch (Exception ex)
				{
					InvokeOnUi(delegate
					{
						ShowDeviceList(new List<string>());
						MessageBox.Show(ex.Message, "蓝牙搜索失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					});
				}
			});
		}

		private void ShowSearchingState()
		{
			_panelInstalling.Visible = false;
			DeleteControl(flowLayoutPanel1);
			AddWaiting("请稍等，蓝牙搜索中...");
		}

		private void ShowInstallingState()
		{
			DeleteControl(flowLayoutPanel1);
			_panelInstalling.Visible = true;
			_panelInstalling.BringToFront();
		}

		/// <summary>
		/// An empty result shows a hint label instead of tiles; each device name becomes one
		/// clickable tile wired to BluetoothInformation_Click.
		/// </summary>
		private void ShowDeviceList(List<string> devices)
		{
			_panelInstalling.Visible = false;
			_cachedDevices = ((devices != null) ? devices : new List<string>());
			DeleteControl(flowLayoutPanel1);

			if (_cachedDevices.Count == 0)
			{
				Label label = new Label
				{
					Width = 300,
					Height = 80,
					ForeColor = Color.FromArgb(51, 51, 51),
					Font = new Font("Microsoft YaHei", 9F),
					TextAlign = ContentAlignment.MiddleCenter,
					Text = "搜索前，请打开本地蓝牙"
				};
				flowLayoutPanel1.Controls.Add(label);
				return;
			}

			foreach (string item in _cachedDevices)
			{
				BluetoothInformation bluetoothInformation = new BluetoothInformation();
				bluetoothInformation.lblTitleOne = item;
				bluetoothInformation.Click += BluetoothInformation_Click;
				flowLayoutPanel1.Controls.Add(bluetoothInformation);
			}
		}

		/// <summary>
		/// The previous tile goes back to white on black before the new one is highlighted and
		/// stored.
		/// </summary>
		private void BluetoothInformation_Click(object sender, EventArgs e)
		{
			if (_lastClick != null)
			{
				_lastClick.BackColor = Color.FromArgb(255, 255, 255);
				_lastClick.ForeColor = Color.FromArgb(0, 0, 0);
			}

			Control control = (Control)sender;
			control.BackColor = Color.FromArgb(196, 199, 207);
			control.ForeColor = Color.FromArgb(253, 104, 38);
			_lastClick = (BluetoothInformation)sender;
		}

		/// <summary>
		/// Always removes index 0 until none remain, disposing each child so replaced tiles and
		/// labels release their handles.
		/// </summary>
		private void DeleteControl(Control parent)
		{
			while (parent.Controls.Count > 0)
			{
				Control control = parent.Controls[0];
				parent.Controls.Remove(control);
				control.Dispose();
			}
		}

		private void AddWaiting(string text)
		{
			Waiting waiting = new Waiting();
			waiting.value = text;
			flowLayoutPanel1.Controls.Add(waiting);
		}

		/// <summary>
		/// On a worker thread the call waits until the UI thread has run the action; on the UI
		/// thread it runs inline.
		/// </summary>
		private void InvokeOnUi(Action action)
		{
			if (base.InvokeRequired)
			{
				base.Invoke(action);
			}
			else
			{
				action();
			}
		}

		private void Button_MouseHover(object sender, EventArgs e)
		{
		}

		private void Button_MouseLeave(object sender, EventArgs e)
		{
		}

		private void ChangeLang()
		{
            MultiLingual.Localization.RefreshFormLanguage(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel2, holding label1 and progressbar1, is the initial content of flowLayoutPanel1; the
		/// constructor's ShowSearchingState removes it and adds a waiting control.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSelectBluetooth));
			panel1 = new Panel();
			flowLayoutPanel1 = new FlowLayoutPanel();
			panel2 = new Panel();
			progressbar1 = new Progressbar();
			label1 = new Label();
			tableLayoutPanel2 = new TableLayoutPanel();
			ReSearch = new Button();
			Determine = new Button();
			Cancel = new Button();
			panel1.SuspendLayout();
			flowLayoutPanel1.SuspendLayout();
			panel2.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			base.SuspendLayout();
			panel1.BackColor = Color.White;
			panel1.Controls.Add(flowLayoutPanel1);
			panel1.Controls.Add(tableLayoutPanel2);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(1, 46);
			panel1.Margin = new Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new Size(335, 334);
			panel1.TabIndex = 2;
			flowLayoutPanel1.Controls.Add(panel2);
			flowLayoutPanel1.Font = new Font("Arial", 9F);
			flowLayoutPanel1.Location = new Point(0, 26);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(335, 260);
			flowLayoutPanel1.TabIndex = 4;
			panel2.Controls.Add(progressbar1);
			panel2.Controls.Add(label1);
			panel2.Font = new Font("Arial", 9F);
			panel2.Location = new Point(40, 40);
			panel2.Margin = new Padding(40, 40, 30, 30);
			panel2.Name = "panel2";
			panel2.Size = new Size(252, 207);
			panel2.TabIndex = 8;
			progressbar1.BackColor = Color.Transparent;
			progressbar1.Location = new Point(3, 117);
			progressbar1.Name = "progressbar1";
			progressbar1.Size = new Size(246, 13);
			progressbar1.TabIndex = 1;
			label1.Location = new Point(0, 0);
			label1.Name = "label1";
			label1.Size = new Size(252, 82);
			label1.TabIndex = 0;
			label1.Text = "搜索中，请稍后";
			label1.TextAlign = ContentAlignment.BottomCenter;
			tableLayoutPanel2.ColumnCount = 3;
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tableLayoutPanel2.Controls.Add(ReSearch, 0, 0);
			tableLayoutPanel2.Controls.Add(Determine, 1, 0);
			tableLayoutPanel2.Controls.Add(Cancel, 2, 0);
			tableLayoutPanel2.Dock = DockStyle.Bottom;
			tableLayoutPanel2.Location = new Point(0, 281);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 1;
			tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 53f));
			tableLayoutPanel2.Size = new Size(335, 53);
			tableLayoutPanel2.TabIndex = 3;
			ReSearch.BackColor = Color.White;
			ReSearch.FlatStyle = FlatStyle.Flat;
			ReSearch.Font = new Font("Arial", 9F);
			ReSearch.ForeColor = Color.FromArgb(0, 53, 145);
			ReSearch.Location = new Point(12, 10);
			ReSearch.Margin = new Padding(12, 10, 6, 10);
			ReSearch.Name = "ReSearch";
			ReSearch.Size = new Size(90, 32);
			ReSearch.TabIndex = 3;
			ReSearch.Text = "重新搜索";
			ReSearch.UseVisualStyleBackColor = false;
			ReSearch.Click += ReSearch_Click;
			Determine.BackColor = Color.FromArgb(0, 53, 145);
			Determine.BackgroundImageLayout = ImageLayout.Zoom;
			Determine.FlatStyle = FlatStyle.Flat;
			Determine.Font = new Font("Arial", 9F);
			Determine.ForeColor = Color.White;
			Determine.Location = new Point(120, 10);
			Determine.Margin = new Padding(6, 10, 6, 10);
			Determine.Name = "Determine";
			Determine.Size = new Size(90, 32);
			Determine.TabIndex = 0;
			Determine.Text = "安装";
			Determine.UseVisualStyleBackColor = false;
			Determine.Click += Determine_Click;
			Determine.MouseLeave += Button_MouseLeave;
			Determine.MouseHover += Button_MouseHover;
			Cancel.BackColor = Color.White;
			Cancel.BackgroundImageLayout = ImageLayout.Zoom;
			Cancel.FlatStyle = FlatStyle.Flat;
			Cancel.Font = new Font("Arial", 9F);
			Cancel.ForeColor = Color.FromArgb(0, 53, 145);
			Cancel.Location = new Point(228, 10);
			Cancel.Margin = new Padding(6, 10, 12, 10);
			Cancel.Name = "Cancel";
			Cancel.Size = new Size(90, 32);
			Cancel.TabIndex = 2;
			Cancel.Text = "取消";
			Cancel.UseVisualStyleBackColor = false;
			Cancel.Click += Cancel_Click;
			Cancel.MouseLeave += Button_MouseLeave;
			Cancel.MouseHover += Button_MouseHover;
			base.AutoScaleMode = AutoScaleMode.Inherit;
			BackColor = Color.FromArgb(200, 200, 200);
			base.ClientSize = new Size(337, 381);
			base.Controls.Add(panel1);
			Font = new Font("Arial", 9F);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "FormSelectBluetooth";
			base.StartPosition = FormStartPosition.CenterParent;
			Text = "提示";
			base.Load += FormSelectBluetooth_Load;
			base.Controls.SetChildIndex(panel1, 0);
			panel1.ResumeLayout(false);
			flowLayoutPanel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			tableLayoutPanel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
