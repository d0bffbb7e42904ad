/*
 * Watches for a HID device with a given vendor and product id, opens it, and turns its input
 * reports into key and level events. The connect timer polls in OnConnectTimerElapsed until a
 * device turns up; that handler opens it, raises Connected and starts an asynchronous read with
 * OnReport as the callback. OnReport handles one report and then issues the next read, so reading
 * runs as a chain of callbacks. When a report fails its checks, OnReport raises Disconnected,
 * closes the device and sets the connect timer again. Keys are found by comparing four report
 * bytes against the static KeyPatterns table. Start must be called before any polling can happen.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using HidLibrary;

namespace A
{
	internal sealed class RemoteControl
	{
		/// <summary>
		/// Events are raised from timer and HID read callbacks, not from the thread that built this
		/// object, so handlers must not assume a UI thread.
		/// </summary>
		public event EventHandler<EventArgs> LevelChanged;

		public event EventHandler<RemoteKeyEventArgs> KeyDown;

		public event EventHandler<RemoteKeyEventArgs> KeyReleased;

		public event EventHandler<EventArgs> Connected;

		public event EventHandler<EventArgs> Disconnected;

		private HidDevice device;

		private Timer connectTimer;

		private Timer holdTimer;

		private bool keyPressed;

		private bool holdTimerEnabled;

		/// <summary>
		/// A jagged table built once in the static constructor. The slot index that matches a
		/// report is cast straight to RemoteKey, so table order and enum order must stay aligned.
		/// </summary>
		private static byte[][] KeyPatterns;

		private int vendorId = WO.AB(1260);

		private int productId = WO.AB(1264);

		private RemoteKey lastKey = (RemoteKey)WO.AB(1268);

		private byte level = (byte)WO.AB(1272);

		internal RemoteControl(int vendorId, int productId, bool useHoldTimer)
		{
			this.vendorId = vendorId;
			this.productId = productId;
			holdTimerEnabled = useHoldTimer;
			holdTimer = new Timer();
			holdTimer.Interval = WO.dao(1276);
			holdTimer.Elapsed += new ElapsedEventHandler(OnHoldTimerElapsed);
			connectTimer = new Timer();
			connectTimer.Interval = WO.dao(1284);
			connectTimer.Elapsed += new ElapsedEventHandler(OnConnectTimerElapsed);
		}

		/// <summary>
		/// Every slot, array length, byte position and byte value comes from a WO.AB lookup, so the
		/// layout is not visible here. A call with no byte keys leaves every entry of its pattern
		/// at zero.
		/// </summary>
		static RemoteControl()
		{
			byte[][] patterns = new byte[WO.AB(1292)][];
			SetPattern(patterns, 1296, 1300, 1304, 1308);
			SetPattern(patterns, 1312, 1316, 1320, 1324);
			SetPattern(patterns, 1328, 1332, 1336, 1340);
			SetPattern(patterns, 1344, 1348, 1352, 1356);
			SetPattern(patterns, 1360, 1364, 1368, 1372);
			SetPattern(patterns, 1376, 1380, 1384, 1388);
			SetPattern(patterns, 1392, 1396);
			SetPattern(patterns, 1400, 1404, 1408, 1412);
			SetPattern(patterns, 1416, 1420, 1424, 1428);
			SetPattern(patterns, 1432, 1436, 1440, 1444);
			SetPattern(patterns, 1448, 1452, 1456, 1460);
			SetPattern(patterns, 1464, 1468, 1472, 1476);
			SetPattern(patterns, 1480, 1484, 1488, 1492);
			SetPattern(patterns, 1496, 1500, 1504, 1508);
			SetPattern(patterns, 1512, 1516, 1520, 1524);
			SetPattern(patterns, 1528, 1532, 1536, 1540);
			SetPattern(patterns, 1544, 1548, 1552, 1556);
			SetPattern(patterns, 1560, 1564, 1568, 1572);
			SetPattern(patterns, 1576, 1580, 1584, 1588);
			SetPattern(patterns, 1592, 1596, 1600, 1604);
			SetPattern(patterns, 1608, 1612, 1616, 1620);
			SetPattern(patterns, 1624, 1628, 1632, 1636);
			SetPattern(patterns, 1640, 1644, 1648, 1652);
			SetPattern(patterns, 1656, 1660, 1664, 1668);
			SetPattern(patterns, 1672, 1676, 1680, 1684, 1688, 1692);
			SetPattern(patterns, 1696, 1700, 1704, 1708, 1712, 1716);
			SetPattern(patterns, 1720, 1724, 1728, 1732, 1736, 1740);
			SetPattern(patterns, 1744, 1748, 1752, 1756, 1760, 1764);
			SetPattern(patterns, 1768, 1772, 1776, 1780, 1784, 1788);
			SetPattern(patterns, 1792, 1796, 1800, 1804, 1808, 1812);
			SetPattern(patterns, 1816, 1820, 1824, 1828, 1832, 1836);
			SetPattern(patterns, 1840, 1844, 1848, 1852, 1856, 1860);
			SetPattern(patterns, 1864, 1868, 1872, 1876, 1880, 1884);
			SetPattern(patterns, 1888, 1892, 1896, 1900, 1904, 1908);
			SetPattern(patterns, 1912, 1916, 1920, 1924, 1928, 1932);
			SetPattern(patterns, 1936, 1940, 1944, 1948, 1952, 1956);
			SetPattern(patterns, 1960, 1964, 1968, 1972, 1976, 1980);
			SetPattern(patterns, 1984, 1988, 1992, 1996, 2000, 2004);
			SetPattern(patterns, 2008, 2012, 2016, 2020, 2024, 2028);
			SetPattern(patterns, 2032, 2036, 2040, 2044, 2048, 2052);
			SetPattern(patterns, 2056, 2060, 2064, 2068, 2072, 2076);
			SetPattern(patterns, 2080, 2084, 2088, 2092, 2096, 2100);
			SetPattern(patterns, 2104, 2108, 2112, 2116);
			SetPattern(patterns, 2120, 2124, 2128, 2132);
			SetPattern(patterns, 2136, 2140, 2144, 2148);
			SetPattern(patterns, 2152, 2156, 2160, 2164);
			SetPattern(patterns, 2168, 2172, 2176, 2180);
			SetPattern(patterns, 2184, 2188, 2192, 2196);
			SetPattern(patterns, 2200, 2204, 2208, 2212);
			SetPattern(patterns, 2216, 2220, 2224, 2228);
			SetPattern(patterns, 2232, 2236, 2240, 2244);
			SetPattern(patterns, 2248, 2252, 2256, 2260);
			SetPattern(patterns, 2264, 2268, 2272, 2276);
			KeyPatterns = patterns;
		}

		/// <summary>
		/// Reads byteKeys as (position, value) pairs. If the count is odd, the last key is ignored
		/// because the loop needs i + 1 in range. Positions that are never set keep the default
		/// zero.
		/// </summary>
		private static void SetPattern(byte[][] patterns, int slotKey, int lengthKey, params int[] byteKeys)
		{
			byte[] pattern = new byte[WO.AB(lengthKey)];
			for (int i = 0; i + 1 < byteKeys.Length; i += 2)
			{
				pattern[WO.AB(byteKeys[i])] = (byte)WO.AB(byteKeys[i + 1]);
			}
			patterns[WO.AB(slotKey)] = pattern;
		}

		internal void Start()
		{
			// Only sets the connect timer's Enabled flag. The device search itself runs in
			// OnConnectTimerElapsed.
			connectTimer.Enabled = WO.AB(1124) != 0;
		}

		internal byte Level
		{
			get { return level; }
		}

		internal bool IsWaitingForDevice
		{
			// Reports whether the connect timer is enabled. OnReport sets it again after a
			// disconnect, and OnConnectTimerElapsed sets it once a device is opened.
			get { return connectTimer.Enabled; }
		}

		internal bool HoldTimerEnabled
		{
			get { return holdTimerEnabled; }
			set { holdTimerEnabled = value; }
		}

		private void OnReport(HidReport report)
		{
			// The hold timer's state is set at the start of every report. It is set again further
			// down only when holdTimerEnabled is true.
			holdTimer.Enabled = WO.AB(1128) != 0;
			// Only a report with status zero and the expected marker byte counts as valid input.
			// Anything else falls through to the disconnect path below.
			if ((int)HidReportStatus.Of(report) == 0 && HidReportData.Of(report)[WO.AB(1132)] == WO.AB(1136))
			{
				if (HidReportData.Of(report)[WO.AB(1140)] == 0 || HidReportData.Of(report)[WO.AB(1144)] == WO.AB(1148))
				{
					// KeyReleased reuses lastKey from the most recent KeyDown. It fires only once
					// keyPressed has been set by a matched key.
					if (KeyReleased != null && keyPressed)
					{
						KeyReleased(this, new RemoteKeyEventArgs(lastKey));
					}
				}
				else
				{
					// Copies four report bytes into a buffer so they can be compared with each
					// KeyPatterns entry at the same positions.
					byte[] code = new byte[WO.AB(1152)];
					code[WO.AB(1156)] = HidReportData.Of(report)[WO.AB(1160)];
					code[WO.AB(1164)] = HidReportData.Of(report)[WO.AB(1168)];
					code[WO.AB(1172)] = HidReportData.Of(report)[WO.AB(1176)];
					code[WO.AB(1180)] = HidReportData.Of(report)[WO.AB(1184)];
					int index;
					// The inner loop breaks at the first byte that differs. If position reaches
					// the end bound, every byte matched and the outer loop stops at that index. If
					// no pattern matches, index ends at the sentinel and no KeyDown is raised.
					for (index = WO.AB(1188); index < WO.AB(1212); index += WO.AB(1208))
					{
						int position;
						for (position = WO.AB(1192); position < WO.AB(1200); position += WO.AB(1196))
						{
							if (code[position] != KeyPatterns[index][position])
							{
								break;
							}
						}
						if (position == WO.AB(1204))
						{
							break;
						}
					}
					if (index != WO.AB(1216))
					{
						lastKey = (RemoteKey)index;
						keyPressed = WO.AB(1220) != 0;
						if (KeyDown != null)
						{
							KeyDown(this, new RemoteKeyEventArgs(lastKey));
						}
					}
				}
				// The product is cast to byte, which keeps only the low eight bits (300 becomes
				// 44). LevelChanged fires only when this truncated value differs from the stored
				// level.
				byte newLevel = (byte)(HidReportData.Of(report)[WO.AB(1224)] * WO.AB(1228));
				if (newLevel != level)
				{
					level = newLevel;
					if (LevelChanged != null)
					{
						LevelChanged(this, new EventArgs());
					}
				}
				if (holdTimerEnabled)
				{
					holdTimer.Enabled = WO.AB(1232) != 0;
				}
				// Starts the next read before returning. Without it, no further reports would
				// arrive for this device.
				device.ReadReport(new ReadReportCallback(OnReport));
				return;
			}
			if (Disconnected != null)
			{
				Disconnected(this, new EventArgs());
			}
			// Closes the device and replaces the field, so OnConnectTimerElapsed can search for a
			// device again.
			CloseHidDevice.Run(device);
			device = NoHidDevice.Value;
			connectTimer.Enabled = WO.AB(1236) != 0;
		}

		private void OnConnectTimerElapsed(object sender, ElapsedEventArgs e)
		{
			if (device == null)
			{
				// HidDevices.Enumerate takes an array of product ids, so the single configured id
				// is wrapped in one. Only the first device found is used.
				int[] productIds = new int[WO.AB(1240)];
				productIds[WO.AB(1244)] = productId;
				IEnumerator<HidDevice> devices = HidDevices.Enumerate(vendorId, productIds).GetEnumerator();
				if (devices.MoveNext())
				{
					device = devices.Current;
				}
				if (device != null)
				{
					device.OpenDevice();
					if (Connected != null)
					{
						Connected(this, new EventArgs());
					}
					device.ReadReport(new ReadReportCallback(OnReport));
					connectTimer.Enabled = WO.AB(1248) != 0;
				}
			}
			else
			{
				// When a device is already held, this branch only sets the timer flag and does no
				// enumeration.
				connectTimer.Enabled = WO.AB(1252) != 0;
			}
		}

		private void OnHoldTimerElapsed(object sender, ElapsedEventArgs e)
		{
			holdTimer.Enabled = WO.AB(1256) != 0;
		}

		internal sealed class RemoteKeyEventArgs : EventArgs
		{
			/// <summary>
			/// A public field set once by the constructor. Its value is a RemoteKey cast from a
			/// KeyPatterns index.
			/// </summary>
			public RemoteKey Key;

			public RemoteKeyEventArgs(RemoteKey key)
			{
				Key = key;
			}
		}

		/// <summary>
		/// Values are compared only as indexes into KeyPatterns. The names carry no meaning beyond
		/// their position.
		/// </summary>
		internal enum RemoteKey
		{
			Key0,
			Key1,
			Key2,
			Key3,
			Key4,
			Key5,
			Key6,
			Key7,
			Key8,
			Key9,
			Key10,
			Key11,
			Key12,
			Key13,
			Key14,
			Key15,
			Key16,
			Key17,
			Key18,
			Key19,
			Key20,
			Key21,
			Key22,
			Key23,
			Key24,
			Key25,
			Key26,
			Key27,
			Key28,
			Key29,
			Key30,
			Key31,
			Key32,
			Key33,
			Key34,
			Key35,
			Key36,
			Key37,
			Key38,
			Key39,
			Key40,
			Key41,
			Key42,
			Key43,
			Key44,
			Key45,
			Key46,
			Key47,
			Key48,
			Key49,
			Key50,
			Key51,
			Key52
		}
	}
}
