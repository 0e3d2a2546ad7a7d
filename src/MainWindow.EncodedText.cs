/*
 * Rewrites a text string in place by replacing fragments that are looked up by integer key in
 * StringTable. NormalizeEncodedText chooses one of three rule sets depending on which looked-up
 * markers appear in the text and where they appear. ApplyReplacements walks a table of key pairs
 * and turns each pair into a string Replace call. Text is passed by ref throughout, so each step
 * overwrites the caller's variable as soon as it runs.
 */
using System;
using System.Windows.Forms;
using EncodedStrings = DXLConverterWizard.StringTable;

namespace DXLConverterWizard
{
	/// <summary> 
	/// Main Form
	/// </summary>

	public partial class MainWindow : Form
	{
		/// <summary>
		/// Sentinel for the second column of a pair: the matched text is replaced with an empty
		/// string, which deletes it.
		/// </summary>
		private const int NoText = -1;

		/// <summary>
		/// Each row is {search key, replacement key} into StringTable. ApplyReplacements applies
		/// the rows top to bottom. Both marker branches of NormalizeEncodedText use this table.
		/// </summary>
		private static readonly int[,] CommonReplacements = new int[,]
		{
			{ 21860, 21873 }, { 21876, 21889 }, { 21892, 21905 }, { 21908, 21921 },
			{ 21924, 21937 }, { 21940, 21953 }, { 21956, 21969 }, { 21972, 21985 },
			{ 21988, 22001 }, { 22004, 22017 }, { 22020, 22033 }, { 22036, 22049 },
			{ 22052, NoText }, { 22065, 22078 }, { 22081, 22094 }, { 22097, 22110 },
			{ 22113, 22126 }, { 22129, 22142 }, { 22145, 22158 }, { 22161, 22174 },
			{ 22177, 22190 }, { 22193, 22206 }, { 22209, 22222 }, { 22225, 22238 },
			{ 22241, 22254 }, { 22257, 22270 }, { 22273, 22286 }, { 22289, 22302 },
			{ 22305, 22318 }, { 22321, 22334 }, { 22337, 22350 }, { 22353, 22366 },
			{ 22369, 22382 }, { 22385, 22398 }, { 22401, 22414 }, { 22417, 22430 },
			{ 22433, 22446 }, { 22449, 22462 }, { 22465, 22478 }, { 22481, 22494 },
			{ 22497, 22510 }, { 22513, 22526 }, { 22529, 22542 }, { 22545, 22558 },
			{ 22561, 22574 }, { 22577, 22590 }, { 22593, 22606 }, { 22609, 22622 },
			{ 22625, 22638 }, { 22641, 22654 }, { 22657, 22670 }, { 22673, 22686 },
			{ 22689, 22702 }, { 22705, 22718 }, { 22721, NoText }, { 22734, 22747 },
			{ 22750, 22763 }, { 22766, 22779 }, { 22782, 22795 }, { 22798, 22811 },
			{ 22814, 22827 }, { 22830, 22843 }, { 22846, 22859 }, { 22862, 22875 },
			{ 22878, 22891 }, { 22894, 22907 }, { 22910, 22923 }, { 22926, 22939 },
			{ 22942, 22955 }, { 22958, 22971 }, { 22974, 22987 }, { 22990, 23003 },
			{ 23006, 23019 }, { 23022, 23035 }, { 23038, 23051 }, { 23054, 23067 },
			{ 23070, 23083 }, { 23086, 23099 }, { 23102, 23115 }, { 23118, 23131 },
			{ 23134, 23147 }, { 23150, 23163 }, { 23166, 23179 }, { 23182, 23195 },
			{ 23198, 23211 }, { 23214, 23227 }, { 23230, 23243 }, { 23246, 23259 },
			{ 23262, 23275 }, { 23278, 23291 }, { 23294, 23307 }, { 23310, 23323 },
			{ 23326, 23339 }, { 23342, 23355 }, { 23358, 23371 }
		};

		/// <summary>
		/// Same row layout as CommonReplacements, but used only by the branch where the key-21841
		/// marker occurs after the start of the text. Several replacement keys are shared with
		/// CommonReplacements, and a repeated row simply runs the same Replace again on the current
		/// text.
		/// </summary>
		private static readonly int[,] EmbeddedReplacements = new int[,]
		{
			{ 23453, 23447 }, { 23464, 22638 }, { 23475, 22654 }, { 23486, 22670 },
			{ 23497, 22686 }, { 23508, 22702 }, { 23519, 22718 }, { 23530, 22747 },
			{ 23541, 22763 }, { 23552, 22779 }, { 23563, 22795 }, { 23574, 22811 },
			{ 23585, NoText }, { 23596, 22875 }, { 23607, 22891 }, { 23618, 22907 },
			{ 23629, 22923 }, { 23640, 22939 }, { 23651, 22955 }, { 23662, NoText },
			{ 23673, 22987 }, { 23684, 23003 }, { 23695, 22510 }, { 23706, 23019 },
			{ 23717, 23035 }, { 23728, 23051 }, { 23739, 23067 }, { 23750, 23083 },
			{ 23761, 23099 }, { 23772, 23115 }, { 23783, 23447 }, { 23794, 23147 },
			{ 23805, 23163 }, { 23816, 23179 }, { 23827, 23195 }, { 23838, 23211 },
			{ 23849, 23227 }, { 23860, NoText }, { 23871, 23259 }, { 23882, 23275 },
			{ 23893, 23291 }, { 23904, 23307 }, { 23915, 23323 }, { 23926, 23371 },
			{ 23937, NoText }, { 23948, NoText }, { 23959, NoText }, { 23970, NoText },
			{ 23981, NoText }, { 23992, NoText }, { 24003, NoText }, { 24014, 22017 },
			{ 24025, NoText }, { 24036, NoText }, { 24047, 13580 }, { 24058, NoText },
			{ 24069, NoText }, { 24080, NoText }, { 24091, NoText }, { 24102, NoText },
			{ 24113, NoText }, { 24124, NoText }, { 24135, NoText }, { 24146, NoText },
			{ 24157, 22270 }, { 24168, NoText }, { 24179, NoText }, { 24190, NoText },
			{ 24201, 24212 }, { 24215, 5638 }, { 24226, 24237 }, { 24240, 24251 },
			{ 24254, 5641 }, { 24265, 24276 }, { 24281, 24292 }, { 24295, 24306 },
			{ 24309, 24320 }, { 24323, 24334 }, { 24337, 24348 }, { 24351, 21841 },
			{ 24362, 24373 }, { 24376, 24387 }, { 24390, 24401 }, { 24404, 21844 },
			{ 24415, 24426 }, { 24429, 24440 }, { 24443, 24454 }, { 24457, 24468 },
			{ 24471, NoText }, { 24482, 24493 }, { 24496, 24507 }, { 24510, 22382 },
			{ 24521, 24532 }, { 24535, 24546 }, { 24549, 24560 }, { 24563, 24574 },
			{ 24577, 24588 }, { 24591, 22574 }, { 23750, 23083 }, { 24602, 24613 },
			{ 24616, 24627 }, { 24630, 24641 }, { 24644, 24655 }, { 24658, 24669 },
			{ 24672, 24683 }, { 24686, 24697 }, { 24700, 24711 }, { 24714, 24725 },
			{ 24728, 24739 }, { 24742, 22827 }, { 24753, 24764 }, { 24482, 24493 }
		};

		/// <summary>
		/// Processes rows in order, each on the output of the previous one, so a later row can
		/// match text that an earlier row produced. For example, a row {a, NoText} deletes every
		/// occurrence of a, and a later row then sees only what remains.
		/// </summary>
		private static void ApplyReplacements(ref string text, int[,] pairs)
		{
			// GetLength(0) is the row count; column 0 holds the search key and column 1 the
			// replacement key.
			for (int i = 0; i < pairs.GetLength(0); i++)
			{
				// The sentinel is tested before lookup, so StringTable.Get is never called with
				// -1.
				string replacement = pairs[i, 1] == NoText ? "" : EncodedStrings.Get(pairs[i, 1]);
				text = text.Replace(EncodedStrings.Get(pairs[i, 0]), replacement);
			}
		}

		/// <summary>
		/// Because text is ref and every exception is swallowed, a failure partway through leaves
		/// the caller with whatever replacements had already been applied.
		/// </summary>
		private void NormalizeEncodedText(ref string text)
		{
			try
			{
				// Matches only when the marker sits at index 0 (IndexOf returns the first
				// occurrence), ignoring case.
				if (text.IndexOf(EncodedStrings.Get(21841), 0, StringComparison.OrdinalIgnoreCase) == 0)
				{
					try
					{
						// If Decode throws, text keeps its previous value and processing continues
						// with the marker check below.
						text = Decode(text);
					}
					catch
					{
					}
					// IndexOf(string, int) without a comparison argument uses the current culture.
					if (text.IndexOf(EncodedStrings.Get(21844), 0) >= 0)
					{
						// This removal runs before the table, so the table's searches see text
						// that no longer contains this fragment.
						text = text.Replace(EncodedStrings.Get(21847), "");
						ApplyReplacements(ref text, CommonReplacements);
						// Runs after the table, so this replacement's output is not processed by
						// the table again.
						text = text.Replace(EncodedStrings.Get(23374), EncodedStrings.Get(23393));
						text = text.Replace(EncodedStrings.Get(23396), "");
					}
				}
				else if (text.IndexOf(EncodedStrings.Get(23415), 0, StringComparison.OrdinalIgnoreCase) >= 0 || text.IndexOf(EncodedStrings.Get(23436), 0, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					// Text reaching this check does not start with the key-21841 marker but
					// contains one of the two other markers somewhere.
					if (text.IndexOf(EncodedStrings.Get(21844), 0) >= 0)
					{
						ApplyReplacements(ref text, CommonReplacements);
						text = text.Replace(EncodedStrings.Get(23396), "");
						text = text.Replace(EncodedStrings.Get(23447), "");
						text = text.Replace(EncodedStrings.Get(5641), EncodedStrings.Get(23450));
					}
				}
				else if (text.IndexOf(EncodedStrings.Get(21841), 0) > 0)
				{
					ApplyReplacements(ref text, EmbeddedReplacements);
				}
			}
			catch
			{
			}
		}
	}
}
