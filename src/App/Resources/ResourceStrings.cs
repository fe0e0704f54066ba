/*
 * Serves a fixed set of strings by decoding slices of one shared UTF-8 byte array on first use and
 * keeping each result in a parallel array of slots. Every public getter owns one slot and one
 * hard-coded offset and length. It returns the slot if it is filled, and otherwise calls Decode,
 * which turns those bytes into a string and stores it in the slot before returning it. The slices
 * lie back to back from byte 0: each getter's offset equals the previous getter's offset plus its
 * length, ending at byte 45676. Both static arrays must be assigned before the first getter runs.
 */
using System.Runtime.InteropServices;

namespace App.Resources
{
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal partial class ResourceStrings
{
	/// <summary>
	/// Holds the encoded bytes for every getter in one contiguous run; Decode only reads from it.
	/// Changing the byte count of any segment shifts every later offset, so all the hard-coded
	/// pairs after it would have to be recomputed in order. The array must hold at least 45676
	/// bytes, the end of the last segment (45667 + 9). A shorter array makes the later getters
	/// throw ArgumentOutOfRangeException from GetString, and while it is null, any getter whose
	/// slot is still empty throws ArgumentNullException.
	/// </summary>
	internal static byte[] payload;

	/// <summary>
	/// Has one slot per getter, indexed by the number in the getter's name; a null slot means that
	/// entry has not been decoded yet. Getters read it with ?? and Decode writes it, so once a slot
	/// is filled its string is returned on every later call without reading payload. It needs at
	/// least 367 elements (0 through 366). If it is null, every getter throws
	/// NullReferenceException; if it is shorter, the higher-numbered getters throw
	/// IndexOutOfRangeException. Assigning another string to a slot changes what that getter
	/// returns from then on.
	/// </summary>
	internal static string[] cache;

	/// <summary>
	/// Decodes length bytes of payload, starting at offset, as UTF-8, then stores the string at
	/// cache[index] and returns it. The count is in bytes, not characters, so a slice with
	/// multi-byte sequences yields a string shorter than length. Bytes that are not valid UTF-8
	/// come back as replacement characters rather than raising an error. There is no lock: if two
	/// threads find the same slot empty, both decode the same bytes and each writes a string with
	/// equal content, and the last write stays in the slot.
	/// </summary>
	private static string Decode(
		int index,
		int offset,
		int length)
	{
		string text = System.Text.Encoding.UTF8.GetString(payload, offset, length);
		// Storing the string before returning it is what lets the ?? in each getter skip decoding
		// on later calls. Without this line, every call would decode again, which for the
		// 23782-byte slice behind GetText190 means a full re-decode on each use.
		cache[index] = text;
		return text;
	}

	/// <summary>
	/// Each getter follows this pattern: return the slot if it is non-null, otherwise decode the
	/// slice. GetText0 opens the buffer with bytes 0 through 16, seventeen in all, so GetText1
	/// begins at 17.
	/// </summary>
	public static string GetText0()
	{
		return cache[0] ?? Decode(0, 0, 17);
	}

	public static string GetText1()
	{
		// Traced: 17 + 33 = 50, which is where GetText2's slice begins; every offset is the
		// running sum of all lengths before it.
		return cache[1] ?? Decode(1, 17, 33);
	}

	public static string GetText2()
	{
		// The index passed to Decode must match the slot read on the left of ??, here 2 in both
		// places. If they differed, the string would land in another getter's slot and this getter
		// would decode again on every call.
		return cache[2] ?? Decode(2, 50, 260);
	}

	public static string GetText3()
	{
		return cache[3] ?? Decode(3, 310, 30);
	}

	public static string GetText4()
	{
		// 340 + 84 = 424, the start of GetText5. Getters do not depend on each other: calling
		// GetText4 first decodes only bytes 340 through 423 and leaves slots 0 to 3 empty.
		return cache[4] ?? Decode(4, 340, 84);
	}

	public static string GetText5()
	{
		return cache[5] ?? Decode(5, 424, 36);
	}

	public static string GetText6()
	{
		return cache[6] ?? Decode(6, 460, 66);
	}

	public static string GetText7()
	{
		return cache[7] ?? Decode(7, 526, 45);
	}

	public static string GetText8()
	{
		return cache[8] ?? Decode(8, 571, 28);
	}

	public static string GetText9()
	{
		return cache[9] ?? Decode(9, 599, 18);
	}

	public static string GetText10()
	{
		// A 132-byte slice from 617, ending at 749 where GetText11 begins.
		return cache[10] ?? Decode(10, 617, 132);
	}

	public static string GetText11()
	{
		return cache[11] ?? Decode(11, 749, 18);
	}

	public static string GetText12()
	{
		// 767 + 270 = 1037, the start of GetText13. A long entry like this still costs only one
		// decode; after that, the same string reference is returned from slot 12.
		return cache[12] ?? Decode(12, 767, 270);
	}

	public static string GetText13()
	{
		return cache[13] ?? Decode(13, 1037, 12);
	}

	public static string GetText14()
	{
		return cache[14] ?? Decode(14, 1049, 16);
	}

	public static string GetText15()
	{
		return cache[15] ?? Decode(15, 1065, 10);
	}

	public static string GetText16()
	{
		return cache[16] ?? Decode(16, 1075, 18);
	}

	public static string GetText17()
	{
		return cache[17] ?? Decode(17, 1093, 25);
	}

	public static string GetText18()
	{
		return cache[18] ?? Decode(18, 1118, 15);
	}

	public static string GetText19()
	{
		return cache[19] ?? Decode(19, 1133, 17);
	}

	public static string GetText20()
	{
		return cache[20] ?? Decode(20, 1150, 18);
	}

	public static string GetText21()
	{
		return cache[21] ?? Decode(21, 1168, 18);
	}

	public static string GetText22()
	{
		return cache[22] ?? Decode(22, 1186, 22);
	}

	public static string GetText23()
	{
		return cache[23] ?? Decode(23, 1208, 20);
	}

	public static string GetText24()
	{
		return cache[24] ?? Decode(24, 1228, 11);
	}

	public static string GetText25()
	{
		return cache[25] ?? Decode(25, 1239, 19);
	}

	public static string GetText26()
	{
		return cache[26] ?? Decode(26, 1258, 13);
	}

	public static string GetText27()
	{
		return cache[27] ?? Decode(27, 1271, 17);
	}

	public static string GetText28()
	{
		return cache[28] ?? Decode(28, 1288, 27);
	}

	public static string GetText29()
	{
		return cache[29] ?? Decode(29, 1315, 18);
	}

	public static string GetText30()
	{
		return cache[30] ?? Decode(30, 1333, 21);
	}

	public static string GetText31()
	{
		// From here, GetText31 through GetText39 read slices of one to three bytes, covering 1354
		// to 1374. Each still gets its own slot, so a tiny entry is decoded once, just like a long
		// one.
		return cache[31] ?? Decode(31, 1354, 3);
	}

	public static string GetText32()
	{
		return cache[32] ?? Decode(32, 1357, 3);
	}

	public static string GetText33()
	{
		return cache[33] ?? Decode(33, 1360, 3);
	}

	public static string GetText34()
	{
		return cache[34] ?? Decode(34, 1363, 2);
	}

	public static string GetText35()
	{
		return cache[35] ?? Decode(35, 1365, 2);
	}

	public static string GetText36()
	{
		return cache[36] ?? Decode(36, 1367, 2);
	}

	public static string GetText37()
	{
		return cache[37] ?? Decode(37, 1369, 2);
	}

	public static string GetText38()
	{
		return cache[38] ?? Decode(38, 1371, 2);
	}

	public static string GetText39()
	{
		// With length 1, the result is a one-character string only when that byte is below 0x80. A
		// lone byte of 0x80 or above is not complete UTF-8 and decodes to a replacement character.
		return cache[39] ?? Decode(39, 1373, 1);
	}

	public static string GetText40()
	{
		return cache[40] ?? Decode(40, 1374, 7);
	}

	public static string GetText41()
	{
		return cache[41] ?? Decode(41, 1381, 12);
	}

	public static string GetText42()
	{
		return cache[42] ?? Decode(42, 1393, 15);
	}

	public static string GetText43()
	{
		return cache[43] ?? Decode(43, 1408, 8);
	}

	public static string GetText44()
	{
		return cache[44] ?? Decode(44, 1416, 5);
	}

	public static string GetText45()
	{
		return cache[45] ?? Decode(45, 1421, 5);
	}

	public static string GetText46()
	{
		return cache[46] ?? Decode(46, 1426, 1);
	}

	public static string GetText47()
	{
		return cache[47] ?? Decode(47, 1427, 4);
	}

	public static string GetText48()
	{
		return cache[48] ?? Decode(48, 1431, 2);
	}

	public static string GetText49()
	{
		return cache[49] ?? Decode(49, 1433, 5);
	}

	public static string GetText50()
	{
		// 1438 + 8 = 1446, the start of GetText51.
		return cache[50] ?? Decode(50, 1438, 8);
	}

	public static string GetText51()
	{
		return cache[51] ?? Decode(51, 1446, 5);
	}

	public static string GetText52()
	{
		return cache[52] ?? Decode(52, 1451, 3);
	}

	public static string GetText53()
	{
		return cache[53] ?? Decode(53, 1454, 3);
	}

	public static string GetText54()
	{
		// A zero-length slice: GetString returns an empty, non-null string, so the slot counts as
		// filled and later calls return it from the cache. Because no bytes are consumed, offset
		// 1457 is shared with GetText55.
		return cache[54] ?? Decode(54, 1457, 0);
	}

	public static string GetText55()
	{
		// Starts at 1457, the same offset as GetText54, because the previous slice is empty; its
		// 19 bytes end at 1476, where GetText56 starts.
		return cache[55] ?? Decode(55, 1457, 19);
	}

	public static string GetText56()
	{
		return cache[56] ?? Decode(56, 1476, 1);
	}

	public static string GetText57()
	{
		return cache[57] ?? Decode(57, 1477, 4);
	}

	public static string GetText58()
	{
		return cache[58] ?? Decode(58, 1481, 5);
	}

	public static string GetText59()
	{
		return cache[59] ?? Decode(59, 1486, 6);
	}

	public static string GetText60()
	{
		return cache[60] ?? Decode(60, 1492, 1);
	}

	public static string GetText61()
	{
		return cache[61] ?? Decode(61, 1493, 14);
	}

	public static string GetText62()
	{
		return cache[62] ?? Decode(62, 1507, 1);
	}

	public static string GetText63()
	{
		return cache[63] ?? Decode(63, 1508, 4);
	}

	public static string GetText64()
	{
		return cache[64] ?? Decode(64, 1512, 5);
	}

	public static string GetText65()
	{
		return cache[65] ?? Decode(65, 1517, 20);
	}

	public static string GetText66()
	{
		return cache[66] ?? Decode(66, 1537, 2);
	}

	public static string GetText67()
	{
		return cache[67] ?? Decode(67, 1539, 5);
	}

	public static string GetText68()
	{
		return cache[68] ?? Decode(68, 1544, 8);
	}

	public static string GetText69()
	{
		return cache[69] ?? Decode(69, 1552, 7);
	}

	public static string GetText70()
	{
		return cache[70] ?? Decode(70, 1559, 5);
	}

	public static string GetText71()
	{
		return cache[71] ?? Decode(71, 1564, 1);
	}

	public static string GetText72()
	{
		return cache[72] ?? Decode(72, 1565, 12);
	}

	public static string GetText73()
	{
		return cache[73] ?? Decode(73, 1577, 5);
	}

	public static string GetText74()
	{
		return cache[74] ?? Decode(74, 1582, 7);
	}

	public static string GetText75()
	{
		return cache[75] ?? Decode(75, 1589, 6);
	}

	public static string GetText76()
	{
		return cache[76] ?? Decode(76, 1595, 11);
	}

	public static string GetText77()
	{
		return cache[77] ?? Decode(77, 1606, 9);
	}

	public static string GetText78()
	{
		return cache[78] ?? Decode(78, 1615, 9);
	}

	public static string GetText79()
	{
		return cache[79] ?? Decode(79, 1624, 15);
	}

	public static string GetText80()
	{
		// 1639 + 35 = 1674, the start of GetText81.
		return cache[80] ?? Decode(80, 1639, 35);
	}

	public static string GetText81()
	{
		return cache[81] ?? Decode(81, 1674, 13);
	}

	public static string GetText82()
	{
		return cache[82] ?? Decode(82, 1687, 3);
	}

	public static string GetText83()
	{
		return cache[83] ?? Decode(83, 1690, 7);
	}

	public static string GetText84()
	{
		return cache[84] ?? Decode(84, 1697, 10);
	}

	public static string GetText85()
	{
		return cache[85] ?? Decode(85, 1707, 9);
	}

	public static string GetText86()
	{
		return cache[86] ?? Decode(86, 1716, 14);
	}

	public static string GetText87()
	{
		return cache[87] ?? Decode(87, 1730, 20);
	}

	public static string GetText88()
	{
		return cache[88] ?? Decode(88, 1750, 13);
	}

	public static string GetText89()
	{
		return cache[89] ?? Decode(89, 1763, 18);
	}

	public static string GetText90()
	{
		return cache[90] ?? Decode(90, 1781, 20);
	}

	public static string GetText91()
	{
		return cache[91] ?? Decode(91, 1801, 19);
	}

	public static string GetText92()
	{
		return cache[92] ?? Decode(92, 1820, 20);
	}

	public static string GetText93()
	{
		return cache[93] ?? Decode(93, 1840, 18);
	}

	public static string GetText94()
	{
		return cache[94] ?? Decode(94, 1858, 23);
	}

	public static string GetText95()
	{
		return cache[95] ?? Decode(95, 1881, 22);
	}

	public static string GetText96()
	{
		return cache[96] ?? Decode(96, 1903, 22);
	}

	public static string GetText97()
	{
		return cache[97] ?? Decode(97, 1925, 20);
	}

	public static string GetText98()
	{
		return cache[98] ?? Decode(98, 1945, 22);
	}

	public static string GetText99()
	{
		// 1967 + 12 = 1979, the start of GetText100.
		return cache[99] ?? Decode(99, 1967, 12);
	}

	public static string GetText100()
	{
		return cache[100] ?? Decode(100, 1979, 6);
	}

	public static string GetText101()
	{
		return cache[101] ?? Decode(101, 1985, 10);
	}

	public static string GetText102()
	{
		return cache[102] ?? Decode(102, 1995, 9);
	}

	public static string GetText103()
	{
		return cache[103] ?? Decode(103, 2004, 12);
	}

	public static string GetText104()
	{
		return cache[104] ?? Decode(104, 2016, 12);
	}

	public static string GetText105()
	{
		return cache[105] ?? Decode(105, 2028, 9);
	}

	public static string GetText106()
	{
		return cache[106] ?? Decode(106, 2037, 18);
	}

	public static string GetText107()
	{
		return cache[107] ?? Decode(107, 2055, 19);
	}

	public static string GetText108()
	{
		return cache[108] ?? Decode(108, 2074, 19);
	}

	public static string GetText109()
	{
		return cache[109] ?? Decode(109, 2093, 7);
	}

	public static string GetText110()
	{
		return cache[110] ?? Decode(110, 2100, 11);
	}

	public static string GetText111()
	{
		return cache[111] ?? Decode(111, 2111, 23);
	}

	public static string GetText112()
	{
		return cache[112] ?? Decode(112, 2134, 10);
	}

	public static string GetText113()
	{
		return cache[113] ?? Decode(113, 2144, 17);
	}

	public static string GetText114()
	{
		return cache[114] ?? Decode(114, 2161, 11);
	}

	public static string GetText115()
	{
		return cache[115] ?? Decode(115, 2172, 7);
	}

	public static string GetText116()
	{
		return cache[116] ?? Decode(116, 2179, 10);
	}

	public static string GetText117()
	{
		return cache[117] ?? Decode(117, 2189, 15);
	}

	public static string GetText118()
	{
		return cache[118] ?? Decode(118, 2204, 13);
	}

	public static string GetText119()
	{
		return cache[119] ?? Decode(119, 2217, 14);
	}

	public static string GetText120()
	{
		return cache[120] ?? Decode(120, 2231, 13);
	}

	public static string GetText121()
	{
		return cache[121] ?? Decode(121, 2244, 15);
	}

	public static string GetText122()
	{
		return cache[122] ?? Decode(122, 2259, 13);
	}

	public static string GetText123()
	{
		return cache[123] ?? Decode(123, 2272, 15);
	}

	public static string GetText124()
	{
		return cache[124] ?? Decode(124, 2287, 22);
	}

	public static string GetText125()
	{
		return cache[125] ?? Decode(125, 2309, 21);
	}

	public static string GetText126()
	{
		return cache[126] ?? Decode(126, 2330, 21);
	}

	public static string GetText127()
	{
		return cache[127] ?? Decode(127, 2351, 22);
	}

	public static string GetText128()
	{
		return cache[128] ?? Decode(128, 2373, 17);
	}

	public static string GetText129()
	{
		return cache[129] ?? Decode(129, 2390, 16);
	}

	public static string GetText130()
	{
		return cache[130] ?? Decode(130, 2406, 21);
	}

	public static string GetText131()
	{
		return cache[131] ?? Decode(131, 2427, 21);
	}

	public static string GetText132()
	{
		return cache[132] ?? Decode(132, 2448, 13);
	}

	public static string GetText133()
	{
		return cache[133] ?? Decode(133, 2461, 15);
	}

	public static string GetText134()
	{
		// 2476 + 170 = 2646, where the 12-byte slice of GetText135 begins.
		return cache[134] ?? Decode(134, 2476, 170);
	}

	public static string GetText135()
	{
		return cache[135] ?? Decode(135, 2646, 12);
	}

	public static string GetText136()
	{
		// 2658 + 189 = 2847. GetText137 then takes 169 bytes up to 3016.
		return cache[136] ?? Decode(136, 2658, 189);
	}

	public static string GetText137()
	{
		return cache[137] ?? Decode(137, 2847, 169);
	}

	public static string GetText138()
	{
		return cache[138] ?? Decode(138, 3016, 42);
	}

	public static string GetText139()
	{
		return cache[139] ?? Decode(139, 3058, 4);
	}

	public static string GetText140()
	{
		return cache[140] ?? Decode(140, 3062, 13);
	}

	public static string GetText141()
	{
		return cache[141] ?? Decode(141, 3075, 18);
	}

	public static string GetText142()
	{
		// 3093 + 252 = 3345, the start of GetText143.
		return cache[142] ?? Decode(142, 3093, 252);
	}

	public static string GetText143()
	{
		return cache[143] ?? Decode(143, 3345, 63);
	}

	public static string GetText144()
	{
		return cache[144] ?? Decode(144, 3408, 68);
	}

	public static string GetText145()
	{
		return cache[145] ?? Decode(145, 3476, 84);
	}

	public static string GetText146()
	{
		return cache[146] ?? Decode(146, 3560, 88);
	}

	public static string GetText147()
	{
		// 3648 + 196 = 3844. GetText148 then reads 152 bytes up to 3996.
		return cache[147] ?? Decode(147, 3648, 196);
	}

	public static string GetText148()
	{
		return cache[148] ?? Decode(148, 3844, 152);
	}

	public static string GetText149()
	{
		// GetText149, GetText150 and GetText151 take 3, 2 and 2 bytes at 3996, 3999 and 4001, so
		// GetText152 starts at 4003.
		return cache[149] ?? Decode(149, 3996, 3);
	}

	public static string GetText150()
	{
		return cache[150] ?? Decode(150, 3999, 2);
	}

	public static string GetText151()
	{
		return cache[151] ?? Decode(151, 4001, 2);
	}

	public static string GetText152()
	{
		// 4003 + 354 = 4357, the start of GetText153.
		return cache[152] ?? Decode(152, 4003, 354);
	}

	public static string GetText153()
	{
		return cache[153] ?? Decode(153, 4357, 5);
	}

	public static string GetText154()
	{
		return cache[154] ?? Decode(154, 4362, 4);
	}

	public static string GetText155()
	{
		return cache[155] ?? Decode(155, 4366, 6);
	}

	public static string GetText156()
	{
		return cache[156] ?? Decode(156, 4372, 9);
	}

	public static string GetText157()
	{
		return cache[157] ?? Decode(157, 4381, 15);
	}

	public static string GetText158()
	{
		return cache[158] ?? Decode(158, 4396, 8);
	}

	public static string GetText159()
	{
		return cache[159] ?? Decode(159, 4404, 13);
	}

	public static string GetText160()
	{
		return cache[160] ?? Decode(160, 4417, 13);
	}

	public static string GetText161()
	{
		// 4430 + 81 = 4511, the start of GetText162.
		return cache[161] ?? Decode(161, 4430, 81);
	}

	public static string GetText162()
	{
		return cache[162] ?? Decode(162, 4511, 7);
	}

	public static string GetText163()
	{
		return cache[163] ?? Decode(163, 4518, 1);
	}

	public static string GetText164()
	{
		// 4519 + 104 = 4623, the start of GetText165.
		return cache[164] ?? Decode(164, 4519, 104);
	}

	public static string GetText165()
	{
		return cache[165] ?? Decode(165, 4623, 11);
	}

	public static string GetText166()
	{
		return cache[166] ?? Decode(166, 4634, 64);
	}

	public static string GetText167()
	{
		return cache[167] ?? Decode(167, 4698, 11);
	}

	public static string GetText168()
	{
		return cache[168] ?? Decode(168, 4709, 3);
	}

	public static string GetText169()
	{
		return cache[169] ?? Decode(169, 4712, 3);
	}

	public static string GetText170()
	{
		return cache[170] ?? Decode(170, 4715, 3);
	}

	public static string GetText171()
	{
		return cache[171] ?? Decode(171, 4718, 5);
	}

	public static string GetText172()
	{
		return cache[172] ?? Decode(172, 4723, 84);
	}

	public static string GetText173()
	{
		return cache[173] ?? Decode(173, 4807, 85);
	}

	public static string GetText174()
	{
		// 4892 + 330 = 5222. GetText175 then takes 123 bytes up to 5345.
		return cache[174] ?? Decode(174, 4892, 330);
	}

	public static string GetText175()
	{
		return cache[175] ?? Decode(175, 5222, 123);
	}

	public static string GetText176()
	{
		return cache[176] ?? Decode(176, 5345, 3);
	}

	public static string GetText177()
	{
		return cache[177] ?? Decode(177, 5348, 1);
	}

	public static string GetText178()
	{
		return cache[178] ?? Decode(178, 5349, 4);
	}

	public static string GetText179()
	{
		return cache[179] ?? Decode(179, 5353, 1);
	}

	public static string GetText180()
	{
		return cache[180] ?? Decode(180, 5354, 15);
	}

	public static string GetText181()
	{
		return cache[181] ?? Decode(181, 5369, 9);
	}

	public static string GetText182()
	{
		return cache[182] ?? Decode(182, 5378, 10);
	}

	public static string GetText183()
	{
		return cache[183] ?? Decode(183, 5388, 7);
	}

	public static string GetText184()
	{
		return cache[184] ?? Decode(184, 5395, 6);
	}

	public static string GetText185()
	{
		return cache[185] ?? Decode(185, 5401, 5);
	}

	public static string GetText186()
	{
		return cache[186] ?? Decode(186, 5406, 5);
	}

	public static string GetText187()
	{
		return cache[187] ?? Decode(187, 5411, 14);
	}

	public static string GetText188()
	{
		return cache[188] ?? Decode(188, 5425, 12);
	}

	public static string GetText189()
	{
		// 5437 + 51 = 5488, where the largest slice, GetText190's, begins.
		return cache[189] ?? Decode(189, 5437, 51);
	}

	public static string GetText190()
	{
		// The largest slice: 23782 bytes from 5488, ending at 29270 where GetText191 starts. Its
		// first call builds a string of up to 23782 characters, which stays in cache[190] until
		// that slot is replaced.
		return cache[190] ?? Decode(190, 5488, 23782);
	}

	public static string GetText191()
	{
		return cache[191] ?? Decode(191, 29270, 27);
	}

	public static string GetText192()
	{
		return cache[192] ?? Decode(192, 29297, 33);
	}

	public static string GetText193()
	{
		// 29330 + 179 = 29509. GetText194 then takes 174 bytes up to 29683.
		return cache[193] ?? Decode(193, 29330, 179);
	}

	public static string GetText194()
	{
		return cache[194] ?? Decode(194, 29509, 174);
	}

	public static string GetText195()
	{
		return cache[195] ?? Decode(195, 29683, 27);
	}

	public static string GetText196()
	{
		return cache[196] ?? Decode(196, 29710, 25);
	}

	public static string GetText197()
	{
		return cache[197] ?? Decode(197, 29735, 42);
	}

	public static string GetText198()
	{
		return cache[198] ?? Decode(198, 29777, 8);
	}

	public static string GetText199()
	{
		return cache[199] ?? Decode(199, 29785, 10);
	}

	public static string GetText200()
	{
		return cache[200] ?? Decode(200, 29795, 11);
	}

	public static string GetText201()
	{
		return cache[201] ?? Decode(201, 29806, 9);
	}

	public static string GetText202()
	{
		return cache[202] ?? Decode(202, 29815, 34);
	}

	public static string GetText203()
	{
		return cache[203] ?? Decode(203, 29849, 26);
	}

	public static string GetText204()
	{
		return cache[204] ?? Decode(204, 29875, 18);
	}

	public static string GetText205()
	{
		return cache[205] ?? Decode(205, 29893, 11);
	}

	public static string GetText206()
	{
		return cache[206] ?? Decode(206, 29904, 55);
	}

	public static string GetText207()
	{
		return cache[207] ?? Decode(207, 29959, 12);
	}

	public static string GetText208()
	{
		return cache[208] ?? Decode(208, 29971, 13);
	}

	public static string GetText209()
	{
		return cache[209] ?? Decode(209, 29984, 11);
	}

	public static string GetText210()
	{
		return cache[210] ?? Decode(210, 29995, 36);
	}

	public static string GetText211()
	{
		return cache[211] ?? Decode(211, 30031, 28);
	}

	public static string GetText212()
	{
		return cache[212] ?? Decode(212, 30059, 36);
	}

	public static string GetText213()
	{
		return cache[213] ?? Decode(213, 30095, 6);
	}

	public static string GetText214()
	{
		return cache[214] ?? Decode(214, 30101, 15);
	}

	public static string GetText215()
	{
		return cache[215] ?? Decode(215, 30116, 12);
	}

	public static string GetText216()
	{
		return cache[216] ?? Decode(216, 30128, 13);
	}

	public static string GetText217()
	{
		// 30141 + 192 = 30333, the start of GetText218.
		return cache[217] ?? Decode(217, 30141, 192);
	}

	public static string GetText218()
	{
		return cache[218] ?? Decode(218, 30333, 30);
	}

	public static string GetText219()
	{
		return cache[219] ?? Decode(219, 30363, 9);
	}

	public static string GetText220()
	{
		return cache[220] ?? Decode(220, 30372, 13);
	}

	public static string GetText221()
	{
		return cache[221] ?? Decode(221, 30385, 15);
	}

	public static string GetText222()
	{
		return cache[222] ?? Decode(222, 30400, 13);
	}

	public static string GetText223()
	{
		return cache[223] ?? Decode(223, 30413, 38);
	}

	public static string GetText224()
	{
		return cache[224] ?? Decode(224, 30451, 18);
	}

	public static string GetText225()
	{
		return cache[225] ?? Decode(225, 30469, 25);
	}

	public static string GetText226()
	{
		// 30494 + 389 = 30883, the start of GetText227.
		return cache[226] ?? Decode(226, 30494, 389);
	}

	public static string GetText227()
	{
		return cache[227] ?? Decode(227, 30883, 40);
	}

	public static string GetText228()
	{
		return cache[228] ?? Decode(228, 30923, 67);
	}

	public static string GetText229()
	{
		// A one-byte slice at 30990. It sits between the 67 bytes of GetText228 (30923 + 67 =
		// 30990) and the 193 bytes of GetText230.
		return cache[229] ?? Decode(229, 30990, 1);
	}

	public static string GetText230()
	{
		// 30991 + 193 = 31184, the start of GetText231.
		return cache[230] ?? Decode(230, 30991, 193);
	}

	public static string GetText231()
	{
		return cache[231] ?? Decode(231, 31184, 17);
	}

	public static string GetText232()
	{
		return cache[232] ?? Decode(232, 31201, 16);
	}

	public static string GetText233()
	{
		return cache[233] ?? Decode(233, 31217, 18);
	}

	public static string GetText234()
	{
		return cache[234] ?? Decode(234, 31235, 28);
	}

	public static string GetText235()
	{
		return cache[235] ?? Decode(235, 31263, 25);
	}

	public static string GetText236()
	{
		return cache[236] ?? Decode(236, 31288, 35);
	}

	public static string GetText237()
	{
		return cache[237] ?? Decode(237, 31323, 41);
	}

	public static string GetText238()
	{
		return cache[238] ?? Decode(238, 31364, 4);
	}

	public static string GetText239()
	{
		return cache[239] ?? Decode(239, 31368, 8);
	}

	public static string GetText240()
	{
		return cache[240] ?? Decode(240, 31376, 6);
	}

	public static string GetText241()
	{
		return cache[241] ?? Decode(241, 31382, 4);
	}

	public static string GetText242()
	{
		return cache[242] ?? Decode(242, 31386, 4);
	}

	public static string GetText243()
	{
		return cache[243] ?? Decode(243, 31390, 6);
	}

	public static string GetText244()
	{
		return cache[244] ?? Decode(244, 31396, 7);
	}

	public static string GetText245()
	{
		return cache[245] ?? Decode(245, 31403, 8);
	}

	public static string GetText246()
	{
		return cache[246] ?? Decode(246, 31411, 6);
	}

	public static string GetText247()
	{
		return cache[247] ?? Decode(247, 31417, 10);
	}

	public static string GetText248()
	{
		return cache[248] ?? Decode(248, 31427, 13);
	}

	public static string GetText249()
	{
		return cache[249] ?? Decode(249, 31440, 15);
	}

	public static string GetText250()
	{
		return cache[250] ?? Decode(250, 31455, 14);
	}

	public static string GetText251()
	{
		return cache[251] ?? Decode(251, 31469, 18);
	}

	public static string GetText252()
	{
		return cache[252] ?? Decode(252, 31487, 15);
	}

	public static string GetText253()
	{
		return cache[253] ?? Decode(253, 31502, 17);
	}

	public static string GetText254()
	{
		return cache[254] ?? Decode(254, 31519, 3);
	}

	public static string GetText255()
	{
		return cache[255] ?? Decode(255, 31522, 4);
	}

	public static string GetText256()
	{
		return cache[256] ?? Decode(256, 31526, 3);
	}

	public static string GetText257()
	{
		// 31529 + 82 = 31611, the start of GetText258.
		return cache[257] ?? Decode(257, 31529, 82);
	}

	public static string GetText258()
	{
		return cache[258] ?? Decode(258, 31611, 9);
	}

	public static string GetText259()
	{
		return cache[259] ?? Decode(259, 31620, 7);
	}

	public static string GetText260()
	{
		// 31627 + 398 = 32025, the start of GetText261.
		return cache[260] ?? Decode(260, 31627, 398);
	}

	public static string GetText261()
	{
		return cache[261] ?? Decode(261, 32025, 19);
	}

	public static string GetText262()
	{
		return cache[262] ?? Decode(262, 32044, 38);
	}

	public static string GetText263()
	{
		return cache[263] ?? Decode(263, 32082, 6);
	}

	public static string GetText264()
	{
		return cache[264] ?? Decode(264, 32088, 7);
	}

	public static string GetText265()
	{
		// A run of long slices starts here: 1022, 635 and 2246 bytes for GetText265 through
		// GetText267. So GetText268 starts at 32095 + 1022 + 635 + 2246 = 35998.
		return cache[265] ?? Decode(265, 32095, 1022);
	}

	public static string GetText266()
	{
		return cache[266] ?? Decode(266, 33117, 635);
	}

	public static string GetText267()
	{
		return cache[267] ?? Decode(267, 33752, 2246);
	}

	public static string GetText268()
	{
		return cache[268] ?? Decode(268, 35998, 363);
	}

	public static string GetText269()
	{
		return cache[269] ?? Decode(269, 36361, 9);
	}

	public static string GetText270()
	{
		// 36370 + 582 = 36952, the start of GetText271.
		return cache[270] ?? Decode(270, 36370, 582);
	}

	public static string GetText271()
	{
		return cache[271] ?? Decode(271, 36952, 28);
	}

	public static string GetText272()
	{
		return cache[272] ?? Decode(272, 36980, 33);
	}

	public static string GetText273()
	{
		// 37013 + 283 = 37296, the start of GetText274.
		return cache[273] ?? Decode(273, 37013, 283);
	}

	public static string GetText274()
	{
		// 37296 + 1065 = 38361. GetText275 then takes 495 bytes up to 38856.
		return cache[274] ?? Decode(274, 37296, 1065);
	}

	public static string GetText275()
	{
		return cache[275] ?? Decode(275, 38361, 495);
	}

	public static string GetText276()
	{
		return cache[276] ?? Decode(276, 38856, 4);
	}

	public static string GetText277()
	{
		return cache[277] ?? Decode(277, 38860, 5);
	}

	public static string GetText278()
	{
		return cache[278] ?? Decode(278, 38865, 9);
	}

	public static string GetText279()
	{
		return cache[279] ?? Decode(279, 38874, 12);
	}

	public static string GetText280()
	{
		return cache[280] ?? Decode(280, 38886, 30);
	}

	public static string GetText281()
	{
		return cache[281] ?? Decode(281, 38916, 6);
	}

	public static string GetText282()
	{
		return cache[282] ?? Decode(282, 38922, 4);
	}

	public static string GetText283()
	{
		return cache[283] ?? Decode(283, 38926, 3);
	}

	public static string GetText284()
	{
		return cache[284] ?? Decode(284, 38929, 5);
	}

	public static string GetText285()
	{
		return cache[285] ?? Decode(285, 38934, 1);
	}

	public static string GetText286()
	{
		return cache[286] ?? Decode(286, 38935, 10);
	}

	public static string GetText287()
	{
		return cache[287] ?? Decode(287, 38945, 10);
	}

	public static string GetText288()
	{
		return cache[288] ?? Decode(288, 38955, 1);
	}

	public static string GetText289()
	{
		return cache[289] ?? Decode(289, 38956, 8);
	}

	public static string GetText290()
	{
		return cache[290] ?? Decode(290, 38964, 3);
	}

	public static string GetText291()
	{
		return cache[291] ?? Decode(291, 38967, 12);
	}

	public static string GetText292()
	{
		return cache[292] ?? Decode(292, 38979, 10);
	}

	public static string GetText293()
	{
		return cache[293] ?? Decode(293, 38989, 12);
	}

	public static string GetText294()
	{
		return cache[294] ?? Decode(294, 39001, 11);
	}

	public static string GetText295()
	{
		return cache[295] ?? Decode(295, 39012, 12);
	}

	public static string GetText296()
	{
		return cache[296] ?? Decode(296, 39024, 14);
	}

	public static string GetText297()
	{
		return cache[297] ?? Decode(297, 39038, 21);
	}

	public static string GetText298()
	{
		return cache[298] ?? Decode(298, 39059, 15);
	}

	public static string GetText299()
	{
		return cache[299] ?? Decode(299, 39074, 5);
	}

	public static string GetText300()
	{
		return cache[300] ?? Decode(300, 39079, 16);
	}

	public static string GetText301()
	{
		return cache[301] ?? Decode(301, 39095, 4);
	}

	public static string GetText302()
	{
		return cache[302] ?? Decode(302, 39099, 8);
	}

	public static string GetText303()
	{
		return cache[303] ?? Decode(303, 39107, 1);
	}

	public static string GetText304()
	{
		// 39108 + 399 = 39507, the start of GetText305.
		return cache[304] ?? Decode(304, 39108, 399);
	}

	public static string GetText305()
	{
		return cache[305] ?? Decode(305, 39507, 8);
	}

	public static string GetText306()
	{
		return cache[306] ?? Decode(306, 39515, 4);
	}

	public static string GetText307()
	{
		return cache[307] ?? Decode(307, 39519, 6);
	}

	public static string GetText308()
	{
		return cache[308] ?? Decode(308, 39525, 3);
	}

	public static string GetText309()
	{
		return cache[309] ?? Decode(309, 39528, 5);
	}

	public static string GetText310()
	{
		return cache[310] ?? Decode(310, 39533, 3);
	}

	public static string GetText311()
	{
		return cache[311] ?? Decode(311, 39536, 2);
	}

	public static string GetText312()
	{
		// 39538 + 102 = 39640. After GetText313's 5 bytes, GetText314 takes 110 bytes from 39645
		// to 39755.
		return cache[312] ?? Decode(312, 39538, 102);
	}

	public static string GetText313()
	{
		return cache[313] ?? Decode(313, 39640, 5);
	}

	public static string GetText314()
	{
		return cache[314] ?? Decode(314, 39645, 110);
	}

	public static string GetText315()
	{
		// 39755 + 406 = 40161, the start of GetText316.
		return cache[315] ?? Decode(315, 39755, 406);
	}

	public static string GetText316()
	{
		return cache[316] ?? Decode(316, 40161, 11);
	}

	public static string GetText317()
	{
		// GetText317 through GetText320 each read one byte, at 40172, 40173, 40174 and 40175, so
		// GetText321 starts at 40176.
		return cache[317] ?? Decode(317, 40172, 1);
	}

	public static string GetText318()
	{
		return cache[318] ?? Decode(318, 40173, 1);
	}

	public static string GetText319()
	{
		return cache[319] ?? Decode(319, 40174, 1);
	}

	public static string GetText320()
	{
		return cache[320] ?? Decode(320, 40175, 1);
	}

	public static string GetText321()
	{
		return cache[321] ?? Decode(321, 40176, 20);
	}

	public static string GetText322()
	{
		return cache[322] ?? Decode(322, 40196, 26);
	}

	public static string GetText323()
	{
		return cache[323] ?? Decode(323, 40222, 12);
	}

	public static string GetText324()
	{
		return cache[324] ?? Decode(324, 40234, 19);
	}

	public static string GetText325()
	{
		// 40253 + 505 = 40758. GetText326 then takes 122 bytes up to 40880.
		return cache[325] ?? Decode(325, 40253, 505);
	}

	public static string GetText326()
	{
		return cache[326] ?? Decode(326, 40758, 122);
	}

	public static string GetText327()
	{
		return cache[327] ?? Decode(327, 40880, 17);
	}

	public static string GetText328()
	{
		return cache[328] ?? Decode(328, 40897, 17);
	}

	public static string GetText329()
	{
		// 1337 bytes from 40914 end at 42251. GetText330 through GetText333 then take eight bytes
		// each, at 42251, 42259, 42267 and 42275.
		return cache[329] ?? Decode(329, 40914, 1337);
	}

	public static string GetText330()
	{
		return cache[330] ?? Decode(330, 42251, 8);
	}

	public static string GetText331()
	{
		return cache[331] ?? Decode(331, 42259, 8);
	}

	public static string GetText332()
	{
		return cache[332] ?? Decode(332, 42267, 8);
	}

	public static string GetText333()
	{
		return cache[333] ?? Decode(333, 42275, 8);
	}

	public static string GetText334()
	{
		return cache[334] ?? Decode(334, 42283, 7);
	}

	public static string GetText335()
	{
		return cache[335] ?? Decode(335, 42290, 11);
	}

	public static string GetText336()
	{
		return cache[336] ?? Decode(336, 42301, 10);
	}

	public static string GetText337()
	{
		// 42311 + 218 = 42529. GetText338 then takes 747 bytes up to 43276.
		return cache[337] ?? Decode(337, 42311, 218);
	}

	public static string GetText338()
	{
		return cache[338] ?? Decode(338, 42529, 747);
	}

	public static string GetText339()
	{
		// 43276 + 597 = 43873, the start of GetText340.
		return cache[339] ?? Decode(339, 43276, 597);
	}

	public static string GetText340()
	{
		return cache[340] ?? Decode(340, 43873, 15);
	}

	public static string GetText341()
	{
		return cache[341] ?? Decode(341, 43888, 12);
	}

	public static string GetText342()
	{
		return cache[342] ?? Decode(342, 43900, 7);
	}

	public static string GetText343()
	{
		return cache[343] ?? Decode(343, 43907, 16);
	}

	public static string GetText344()
	{
		return cache[344] ?? Decode(344, 43923, 10);
	}

	public static string GetText345()
	{
		return cache[345] ?? Decode(345, 43933, 7);
	}

	public static string GetText346()
	{
		return cache[346] ?? Decode(346, 43940, 8);
	}

	public static string GetText347()
	{
		return cache[347] ?? Decode(347, 43948, 13);
	}

	public static string GetText348()
	{
		return cache[348] ?? Decode(348, 43961, 4);
	}

	public static string GetText349()
	{
		return cache[349] ?? Decode(349, 43965, 8);
	}

	public static string GetText350()
	{
		return cache[350] ?? Decode(350, 43973, 10);
	}

	public static string GetText351()
	{
		return cache[351] ?? Decode(351, 43983, 7);
	}

	public static string GetText352()
	{
		return cache[352] ?? Decode(352, 43990, 14);
	}

	public static string GetText353()
	{
		return cache[353] ?? Decode(353, 44004, 12);
	}

	public static string GetText354()
	{
		return cache[354] ?? Decode(354, 44016, 37);
	}

	public static string GetText355()
	{
		// 44053 + 403 = 44456, the start of GetText356.
		return cache[355] ?? Decode(355, 44053, 403);
	}

	public static string GetText356()
	{
		return cache[356] ?? Decode(356, 44456, 59);
	}

	public static string GetText357()
	{
		return cache[357] ?? Decode(357, 44515, 19);
	}

	public static string GetText358()
	{
		return cache[358] ?? Decode(358, 44534, 23);
	}

	public static string GetText359()
	{
		// 44557 + 383 = 44940. GetText360 then takes 296 bytes up to 45236.
		return cache[359] ?? Decode(359, 44557, 383);
	}

	public static string GetText360()
	{
		return cache[360] ?? Decode(360, 44940, 296);
	}

	public static string GetText361()
	{
		return cache[361] ?? Decode(361, 45236, 42);
	}

	public static string GetText362()
	{
		return cache[362] ?? Decode(362, 45278, 48);
	}

	public static string GetText363()
	{
		// 45326 + 275 = 45601, the start of GetText364.
		return cache[363] ?? Decode(363, 45326, 275);
	}

	public static string GetText364()
	{
		return cache[364] ?? Decode(364, 45601, 45);
	}

	public static string GetText365()
	{
		return cache[365] ?? Decode(365, 45646, 21);
	}

	public static string GetText366()
	{
		// The last slot and the end of the buffer: 45667 + 9 = 45676. This is the first getter to
		// fail if payload is shorter, and the reason cache needs 367 slots. A new entry appended
		// after it would use index 367, a cache one slot longer, and offset 45676.
		return cache[366] ?? Decode(366, 45667, 9);
	}
}
}
