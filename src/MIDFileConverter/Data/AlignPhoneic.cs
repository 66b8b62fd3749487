using System;
using System.Text;
using System.Collections;
using MIDFileConverter.Util;

namespace MIDFileConverter.Data{

	/// <summary>
	/// One track's lyrics as a list of syllables, one per note in order: syllable i goes with note
	/// i. A small kana joins the syllable before it, any other character is a syllable of its own.
	/// </summary>
	public class AlignPhoneic {

		private const string SMALL_KANA = "ゃゅょぁぃぅぇぉャュョァィゥェォ";
		private const string FILLER = "x";
		// Hiragana syllable and its phonetic symbols, in pairs.
		private static string[] PHONEICS = new string[]{
			"あ","a", "い","i", "う","M", "え","e", "お","o",
			"か","k a", "き","k' i", "く","k M", "け","k e", "こ","k o",
			"が","g a", "ぎ","g' i", "ぐ","g M", "げ","g e", "ご","g o",
			"さ","s a", "し","S i", "す","s M", "せ","s e", "そ","s o",
			"ざ","dz a", "じ","dZ i", "ず","dz M", "ぜ","dz e", "ぞ","dz o",
			"た","t a", "ち","tS i", "つ","ts M", "て","t e", "と","t o",
			"だ","d a", "ぢ","dZ i", "づ","dz M", "で","d e", "ど","d o",
			"な","n a", "に","J i", "ぬ","n M", "ね","n e", "の","n o",
			"は","h a", "ひ","C i", "ふ","p\\ M", "へ","h e", "ほ","h o",
			"ば","b a", "び","b' i", "ぶ","b M", "べ","b e", "ぼ","b o",
			"ぱ","p a", "ぴ","p' i", "ぷ","p M", "ぺ","p e", "ぽ","p o",
			"ま","m a", "み","m' i", "む","m M", "め","m e", "も","m o",
			"や","j a", "ゆ","j M", "よ","j o", "ら","4 a", "り","4' i",
			"る","4 M", "れ","4 e", "ろ","4 o", "わ","w a", "を","o",
			"ん","N\\", "ぁ","a", "ぃ","i", "ぅ","M", "ぇ","e",
			"ぉ","o",
			"きゃ","k' a", "きゅ","k' M", "きょ","k' o", "ぎゃ","g' a",
			"ぎゅ","g' M", "ぎょ","g' o", "しゃ","S a", "しゅ","S M",
			"しぇ","S e", "しょ","S o", "じゃ","dZ a", "じゅ","dZ M",
			"じぇ","dZ e", "じょ","dZ o", "ちゃ","tS a", "ちゅ","tS M",
			"ちぇ","tS e", "ちょ","tS o", "にゃ","J a", "にゅ","J M",
			"にょ","J o", "ひゃ","C a", "ひゅ","C M", "ひょ","C o",
			"びゃ","b' a", "びゅ","b' M", "びょ","b' o", "ぴゃ","p' a",
			"ぴゅ","p' M", "ぴょ","p' o", "みゃ","m' a", "みゅ","m' M",
			"みょ","m' o", "りゃ","4' a", "りゅ","4' M", "りょ","4' o",
			"ふぁ","p\\ a", "ふぃ","p\\' i", "ふぇ","p\\ e", "ふぉ","p\\ o",
			"てぃ","t' i", "でぃ","d' i", "とぅ","t M", "どぅ","d M",
			"うぃ","w i", "うぇ","w e", "うぉ","w o", "いぇ","j e",
			"つぁ","ts a", "つぃ","ts i", "つぇ","ts e", "つぉ","ts o",
		};
		private static Hashtable htPhoneic = null;

		ArrayList alKana;

		public AlignPhoneic() {
			alKana = new ArrayList();
		}

		public void setText( string s ) {
			setText(0 , s);
		}

		/// <summary>
		/// Syllables before pos stay; from pos on they become the syllables of s. A pos past the
		/// end is reached by filling as trimSize does.
		/// </summary>
		public void setText( int pos , string s ) {
			trimSize(pos);
			s = ConvUtil.exceptBlank(s);
			if (s == null) {
				return;
			}
			for (int i = 0; i < s.Length; ++i) {
				string c = s.Substring(i , 1);
				if (alKana.Count > pos && SMALL_KANA.IndexOf(c) >= 0) {
					alKana[alKana.Count - 1] += c;
				} else {
					alKana.Add(c);
				}
			}
		}

		public string getText() {
			return String.Join("" , (string[])alKana.ToArray(typeof(string)));
		}

		public int countOfChars() {
			return alKana.Count;
		}

		public string getKana( int i ) {
			if (i < 0 || i >= alKana.Count) {
				return null;
			}
			return (string)alKana[i];
		}

		/// <summary>
		/// Katakana is looked up as the matching hiragana; null where the table has no row.
		/// </summary>
		public string getPhoneic( int i ) {
			string kana = getKana(i);
			if (kana == null) {
				return null;
			}
			if (htPhoneic == null) {
				htPhoneic = new Hashtable();
				for (int j = 0; j < PHONEICS.Length; j += 2) {
					htPhoneic.Add(PHONEICS[j] , PHONEICS[j + 1]);
				}
			}
			StringBuilder sb = new StringBuilder();
			foreach (char c in kana) {
				sb.Append((c >= 'ァ' && c <= 'ヶ') ? (char)(c - 0x60) : c);
			}
			return (string)htPhoneic[sb.ToString()];
		}

		/// <summary>
		/// Pads with "x" up to n syllables and cuts what lies past n.
		/// </summary>
		public void trimSize( int n ) {
			while (alKana.Count < n) {
				alKana.Add(FILLER);
			}
			if (alKana.Count > n) {
				alKana.RemoveRange(n , alKana.Count - n);
			}
		}
	}
}
