// Stand-in for the I2 Localization package (I2.Loc), not its code: the English column of the terms
// file I2Languages.csv (Term,English) that ships with the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace I2.Loc
{
	public static class LocalizationExtensions
	{
		static Dictionary<string, string> terms;

		/// <summary>The term's English text; an unknown term stays as it is.</summary>
		public static string GetLocalizedString(this string term)
		{
			if (terms == null)
				terms = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv")).Skip(1)
					.Select(l => l.Split(',', 2)).ToDictionary(p => p[0], p => p[1]);
			string text;
			return terms.TryGetValue(term, out text) ? text : term;
		}

		public static void SetLocalizedTerm(this Text text, string term)
		{
			text.text = term.GetLocalizedString();
		}
	}
}
