using System.Collections.Generic;
using System.Text;

/// <summary>
/// Persian text prepared for TextMesh, which draws characters strictly left to right and does no
/// shaping: p() gives each Arabic-script letter its joined presentation form (isolated, initial,
/// medial or final) and then reverses the text, keeping runs of Latin letters and digits (with the
/// spaces between them) in their own order. "Tehran#تهران" comes back as the shaped Persian, then "#", then "Tehran".
/// </summary>
public static class CC
{
	// Letter, its isolated presentation form, and how it joins: 4 = to both sides, 2 = only to
	// the letter before it, 1 = never. The other forms follow the isolated one: +1 final,
	// +2 initial, +3 medial.
	static readonly int[] letters =
	{
		0x0621, 0xFE80, 1,	// ء
		0x0622, 0xFE81, 2,	// آ
		0x0623, 0xFE83, 2,	// أ
		0x0624, 0xFE85, 2,	// ؤ
		0x0625, 0xFE87, 2,	// إ
		0x0626, 0xFE89, 4,	// ئ
		0x0627, 0xFE8D, 2,	// ا
		0x0628, 0xFE8F, 4,	// ب
		0x0629, 0xFE93, 2,	// ة
		0x062A, 0xFE95, 4,	// ت
		0x062B, 0xFE99, 4,	// ث
		0x062C, 0xFE9D, 4,	// ج
		0x062D, 0xFEA1, 4,	// ح
		0x062E, 0xFEA5, 4,	// خ
		0x062F, 0xFEA9, 2,	// د
		0x0630, 0xFEAB, 2,	// ذ
		0x0631, 0xFEAD, 2,	// ر
		0x0632, 0xFEAF, 2,	// ز
		0x0633, 0xFEB1, 4,	// س
		0x0634, 0xFEB5, 4,	// ش
		0x0635, 0xFEB9, 4,	// ص
		0x0636, 0xFEBD, 4,	// ض
		0x0637, 0xFEC1, 4,	// ط
		0x0638, 0xFEC5, 4,	// ظ
		0x0639, 0xFEC9, 4,	// ع
		0x063A, 0xFECD, 4,	// غ
		0x0641, 0xFED1, 4,	// ف
		0x0642, 0xFED5, 4,	// ق
		0x0643, 0xFED9, 4,	// ك
		0x0644, 0xFEDD, 4,	// ل
		0x0645, 0xFEE1, 4,	// م
		0x0646, 0xFEE5, 4,	// ن
		0x0647, 0xFEE9, 4,	// ه
		0x0648, 0xFEED, 2,	// و
		0x0649, 0xFEEF, 2,	// ى
		0x064A, 0xFEF1, 4,	// ي
		0x067E, 0xFB56, 4,	// پ
		0x0686, 0xFB7A, 4,	// چ
		0x0698, 0xFB8A, 2,	// ژ
		0x06A9, 0xFB8E, 4,	// ک
		0x06AF, 0xFB92, 4,	// گ
		0x06CC, 0xFBFC, 4,	// ی
	};

	// Letter -> its position in letters.
	static readonly Dictionary<char, int> index = new Dictionary<char, int>();

	static CC()
	{
		for (int i = 0; i < letters.Length; i += 3)
			index[(char)letters[i]] = i;
	}

	public static string p(string text)
	{
		// Shape: pick each letter's form from whether its neighbours join it.
		var shaped = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			int joining = Joining(c);
			if (joining == 0)
			{
				shaped.Append(c);
				continue;
			}
			bool joinsBefore = joining > 1 && i > 0 && Joining(text[i - 1]) == 4;
			char next = i + 1 < text.Length ? text[i + 1] : '\0';

			// Lam followed by alef becomes one ligature, isolated or final.
			int lamAlef = c == '\u0644' ? LamAlef(next) : 0;
			if (lamAlef != 0)
			{
				shaped.Append((char)(lamAlef + (joinsBefore ? 1 : 0)));
				i++;
				continue;
			}

			bool joinsAfter = joining == 4 && Joining(next) > 1;
			int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
			shaped.Append((char)(letters[index[c] + 1] + form));
		}

		// Reverse, taking each run of Latin letters and digits (and the spaces between them) whole.
		var result = new StringBuilder(shaped.Length);
		int end = shaped.Length;
		while (end > 0)
		{
			int start = end - 1;
			if (IsLatinOrDigit(shaped[start]))
				while (start > 0 && (IsLatinOrDigit(shaped[start - 1]) || shaped[start - 1] == ' ' && start > 1 && IsLatinOrDigit(shaped[start - 2])))
					start--;
			result.Append(shaped.ToString(start, end - start));
			end = start;
		}
		return result.ToString();
	}

	// 4, 2 or 1 as in letters; 0 for anything that is not a letter there.
	static int Joining(char c)
	{
		int i;
		return index.TryGetValue(c, out i) ? letters[i + 2] : 0;
	}

	// Isolated lam-alef ligature for the alef c (final form is +1), or 0 if c is no alef.
	static int LamAlef(char c)
	{
		switch (c)
		{
			case '\u0622': return 0xFEF5;	// لآ
			case '\u0623': return 0xFEF7;	// لأ
			case '\u0625': return 0xFEF9;	// لإ
			case '\u0627': return 0xFEFB;	// لا
		}
		return 0;
	}

	static bool IsLatinOrDigit(char c)
	{
		return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9')
			|| (c >= '\u06F0' && c <= '\u06F9') || (c >= '\u0660' && c <= '\u0669');
	}
}
