namespace A;
using System.Collections.Generic;

// The lost number table of the obfuscated build: the ids are offsets into a blob of
// int32, double and float constants; each reader returns the value stored under its id.
internal sealed class WO
{
    private static readonly Dictionary<int, int> ints = new Dictionary<int, int>
    {
        [1124] = 1, // Start(): connect timer on
        [1128] = 0, // hold timer off while a report is handled
        [1132] = 0, // report byte 0: report id
        [1136] = 1, // the PS3 remote's input report id
        [1140] = 10, // report byte 10: 0 when the key is let go
        [1144] = 4, // report byte 4: key code
        [1148] = 255, // key code 0xFF: no key
        [1152] = 4, // key code: 3 joypad bitmap bytes + key code byte
        [1156] = 0,
        [1160] = 1, // report bytes 1..4 -> code bytes 0..3
        [1164] = 1,
        [1168] = 2,
        [1172] = 2,
        [1176] = 3,
        [1180] = 3,
        [1184] = 4,
        [1188] = 0, // key pattern loop: from 0
        [1192] = 0, // code byte loop: from 0
        [1196] = 1,
        [1200] = 4, // to the code length
        [1204] = 4, // all 4 code bytes matched
        [1208] = 1,
        [1212] = 53, // to the number of key patterns
        [1216] = 53, // no pattern matched
        [1220] = 1, // keyPressed = true
        [1224] = 11, // report byte 11: battery 0..5
        [1228] = 20, // battery 0..5 -> 0..100 %
        [1232] = 1, // hold timer on again
        [1236] = 1, // reconnect after a failed read
        [1240] = 1, // one product id
        [1244] = 0,
        [1248] = 0, // connected: connect timer off
        [1252] = 0, // already connected: connect timer off
        [1256] = 0, // hold timer fires once
        [1260] = 0x054C, // Sony
        [1264] = 0x0306, // PS3 Blu-ray remote
        [1268] = 0, // last key before any press
        [1272] = 100, // battery level before the first report, %
        [1292] = 53, // 53 key patterns
        [1296] = 0, // key pattern 0: Eject
        [1300] = 4,
        [1304] = 3,
        [1308] = 22,
        [1312] = 1, // key pattern 1: Audio
        [1316] = 4,
        [1320] = 3,
        [1324] = 100,
        [1328] = 2, // key pattern 2: Angle
        [1332] = 4,
        [1336] = 3,
        [1340] = 101,
        [1344] = 3, // key pattern 3: Subtitle
        [1348] = 4,
        [1352] = 3,
        [1356] = 99,
        [1360] = 4, // key pattern 4: Clear
        [1364] = 4,
        [1368] = 3,
        [1372] = 15,
        [1376] = 5, // key pattern 5: Time
        [1380] = 4,
        [1384] = 3,
        [1388] = 40,
        [1392] = 6, // key pattern 6: 1
        [1396] = 4,
        [1400] = 7, // key pattern 7: 2
        [1404] = 4,
        [1408] = 3,
        [1412] = 1,
        [1416] = 8, // key pattern 8: 3
        [1420] = 4,
        [1424] = 3,
        [1428] = 2,
        [1432] = 9, // key pattern 9: 4
        [1436] = 4,
        [1440] = 3,
        [1444] = 3,
        [1448] = 10, // key pattern 10: 5
        [1452] = 4,
        [1456] = 3,
        [1460] = 4,
        [1464] = 11, // key pattern 11: 6
        [1468] = 4,
        [1472] = 3,
        [1476] = 5,
        [1480] = 12, // key pattern 12: 7
        [1484] = 4,
        [1488] = 3,
        [1492] = 6,
        [1496] = 13, // key pattern 13: 8
        [1500] = 4,
        [1504] = 3,
        [1508] = 7,
        [1512] = 14, // key pattern 14: 9
        [1516] = 4,
        [1520] = 3,
        [1524] = 8,
        [1528] = 15, // key pattern 15: 0
        [1532] = 4,
        [1536] = 3,
        [1540] = 9,
        [1544] = 16, // key pattern 16: Red
        [1548] = 4,
        [1552] = 3,
        [1556] = 129,
        [1560] = 17, // key pattern 17: Green
        [1564] = 4,
        [1568] = 3,
        [1572] = 130,
        [1576] = 18, // key pattern 18: Blue
        [1580] = 4,
        [1584] = 3,
        [1588] = 128,
        [1592] = 19, // key pattern 19: Yellow
        [1596] = 4,
        [1600] = 3,
        [1604] = 131,
        [1608] = 20, // key pattern 20: Display
        [1612] = 4,
        [1616] = 3,
        [1620] = 112,
        [1624] = 21, // key pattern 21: Top menu
        [1628] = 4,
        [1632] = 3,
        [1636] = 26,
        [1640] = 22, // key pattern 22: Pop-up menu
        [1644] = 4,
        [1648] = 3,
        [1652] = 64,
        [1656] = 23, // key pattern 23: Return
        [1660] = 4,
        [1664] = 3,
        [1668] = 14,
        [1672] = 24, // key pattern 24: Triangle
        [1676] = 4,
        [1680] = 1,
        [1684] = 16,
        [1688] = 3,
        [1692] = 92,
        [1696] = 25, // key pattern 25: Circle
        [1700] = 4,
        [1704] = 1,
        [1708] = 32,
        [1712] = 3,
        [1716] = 93,
        [1720] = 26, // key pattern 26: Square
        [1724] = 4,
        [1728] = 1,
        [1732] = 128,
        [1736] = 3,
        [1740] = 95,
        [1744] = 27, // key pattern 27: Cross
        [1748] = 4,
        [1752] = 1,
        [1756] = 64,
        [1760] = 3,
        [1764] = 94,
        [1768] = 28, // key pattern 28: Up
        [1772] = 4,
        [1776] = 0,
        [1780] = 16,
        [1784] = 3,
        [1788] = 84,
        [1792] = 29, // key pattern 29: Down
        [1796] = 4,
        [1800] = 0,
        [1804] = 64,
        [1808] = 3,
        [1812] = 86,
        [1816] = 30, // key pattern 30: Left
        [1820] = 4,
        [1824] = 0,
        [1828] = 128,
        [1832] = 3,
        [1836] = 87,
        [1840] = 31, // key pattern 31: Right
        [1844] = 4,
        [1848] = 0,
        [1852] = 32,
        [1856] = 3,
        [1860] = 85,
        [1864] = 32, // key pattern 32: Enter
        [1868] = 4,
        [1872] = 2,
        [1876] = 8,
        [1880] = 3,
        [1884] = 11,
        [1888] = 33, // key pattern 33: L1
        [1892] = 4,
        [1896] = 1,
        [1900] = 4,
        [1904] = 3,
        [1908] = 90,
        [1912] = 34, // key pattern 34: L2
        [1916] = 4,
        [1920] = 1,
        [1924] = 1,
        [1928] = 3,
        [1932] = 88,
        [1936] = 35, // key pattern 35: L3
        [1940] = 4,
        [1944] = 0,
        [1948] = 2,
        [1952] = 3,
        [1956] = 81,
        [1960] = 36, // key pattern 36: R1
        [1964] = 4,
        [1968] = 1,
        [1972] = 8,
        [1976] = 3,
        [1980] = 91,
        [1984] = 37, // key pattern 37: R2
        [1988] = 4,
        [1992] = 1,
        [1996] = 2,
        [2000] = 3,
        [2004] = 89,
        [2008] = 38, // key pattern 38: R3
        [2012] = 4,
        [2016] = 0,
        [2020] = 4,
        [2024] = 3,
        [2028] = 82,
        [2032] = 39, // key pattern 39: PS
        [2036] = 4,
        [2040] = 2,
        [2044] = 1,
        [2048] = 3,
        [2052] = 67,
        [2056] = 40, // key pattern 40: Select
        [2060] = 4,
        [2064] = 0,
        [2068] = 1,
        [2072] = 3,
        [2076] = 80,
        [2080] = 41, // key pattern 41: Start
        [2084] = 4,
        [2088] = 0,
        [2092] = 8,
        [2096] = 3,
        [2100] = 83,
        [2104] = 42, // key pattern 42: Play
        [2108] = 4,
        [2112] = 3,
        [2116] = 50,
        [2120] = 43, // key pattern 43: Stop
        [2124] = 4,
        [2128] = 3,
        [2132] = 56,
        [2136] = 44, // key pattern 44: Pause
        [2140] = 4,
        [2144] = 3,
        [2148] = 57,
        [2152] = 45, // key pattern 45: Scan back
        [2156] = 4,
        [2160] = 3,
        [2164] = 51,
        [2168] = 46, // key pattern 46: Scan forward
        [2172] = 4,
        [2176] = 3,
        [2180] = 52,
        [2184] = 47, // key pattern 47: Previous
        [2188] = 4,
        [2192] = 3,
        [2196] = 48,
        [2200] = 48, // key pattern 48: Next
        [2204] = 4,
        [2208] = 3,
        [2212] = 49,
        [2216] = 49, // key pattern 49: Step back
        [2220] = 4,
        [2224] = 3,
        [2228] = 96,
        [2232] = 50, // key pattern 50: Step forward
        [2236] = 4,
        [2240] = 3,
        [2244] = 97,
        [2248] = 51, // key pattern 51: Instant back
        [2252] = 4,
        [2256] = 3,
        [2260] = 117,
        [2264] = 52, // key pattern 52: Instant forward
        [2268] = 4,
        [2272] = 3,
        [2276] = 118,
    };

    private static readonly Dictionary<int, double> doubles = new Dictionary<int, double>
    {
        [1276] = 60000.0, // RemoteControl hold timer, ms
        [1284] = 1500.0, // RemoteControl: look for the remote every 1.5 s
    };

    private static readonly Dictionary<int, float> floats = new Dictionary<int, float>
    {
    };

    internal static int AB(int id)
    {
        return ints[id];
    }

    internal static double dao(int id)
    {
        return doubles[id];
    }

    internal static float dan(int id)
    {
        return floats[id];
    }
}
