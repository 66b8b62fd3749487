/*
 * Static helpers for converting between note names and numbers, ticks and milliseconds, and
 * strings and bytes in the default encoding. Other helpers split paths on backslashes and strip
 * blank characters.
 */
using System;
using System.Text;

namespace MIDFileConverter.Util
{
    public static class ConvUtil
    {
        public static String[] NOTES = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };
        private const String EXCEPT = "　";
        /// <summary>
        /// Returns the index in NOTES, or -1 if not found; matching is case-sensitive and only
        /// sharp names are listed.
        /// </summary>
        private static int noteToPos(String c)
        {
            int re = 0;
            foreach (String n in NOTES)
            {
                if (n.Equals(c)) break;
                re++;
            }
            return re<12?re:-1;
        }
        public static int noteToNum(int octave, String c)
        {
            if (octave < 0 || octave > 10) return -1;
            int note = noteToPos(c);
            if (note < 0) return -1;
            // Octave 5 with "C#" gives 5*12+1 = 61.
            return octave * 12 + note;
        }
        public static String numToNote(int i)
        {
            if (i < 0 || i > 127) return null;
            // 61 gives "C#", and octave(61) gives 5.
            return NOTES[i % 12];
        }
        public static int octave(int i)
        {
            if (i < 0 || i > 127) return -1;
            return i / 12;
        }
        public static float tickToMillisec(ref ScoreParameters sp, int tick)
        {
            // Ticks divided by ticks per beat and beats per minute: 480 ticks at timebase 480 and
            // tempo 120 give 500 ms.
            return (float)((float)tick / (float)sp.timebase / (float)sp.tempo * 60f * 1000f);
        }
        public static float millisecToTick(ref ScoreParameters sp, int ms)
        {
            // Inverse of tickToMillisec: 500 ms at tempo 120 and timebase 480 gives 480 ticks.
            return (float)ms / 1000.0f / 60.0f * sp.tempo * sp.timebase;
        }
        public static byte[] toByteArray(String s)
        {
            if (s == null || s.Length < 1) return null;
            // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET
            // Core; null or empty input gives null.
            System.Text.Encoding enc = System.Text.Encoding.Default;
            return enc.GetBytes(s);
        }
        public static String fromByteArray(byte[] ba)
        {
            if (ba == null || ba.Length < 1) return null;
            System.Text.Encoding enc = System.Text.Encoding.Default;
            return enc.GetString(ba);
        }
        public static String getDir(String s)
        {
            if (s == null || s.Length < 1) return null;
            // Only backslash counts as a separator: "C:\a\b.mid" gives "C:\a", and a name without
            // one gives null.
            int p = s.LastIndexOf("\\");
            return p==-1?null:s.Substring(0,p);
        }
        public static String getFileName(String s)
        {
            if (s == null || s.Length < 1) return null;
            int p = s.LastIndexOf("\\");
            if ( p >= s.Length ) return null;
            return p==-1?s:s.Substring(p+1);
        }
        public static String getFileNameWithOutEXT(String s)
        {
            if (s == null || s.Length < 1) return null;
            int p = s.LastIndexOf("\\");
            if (p >= s.Length) return null;
            int q = s.LastIndexOf(".");
            if (p == -1 && q == -1) return s;
            // "C:\a\b.mid" has p=4 and q=6, giving "b". A dot only before the last backslash gives
            // the whole file name, and "song.mid" with p=-1 gives "song".
            return q<p?s.Substring(p+1):s.Substring(p+1,q-p-1);
        }
        /// <summary>
        /// Null or empty input comes back unchanged; tabs and other control characters are dropped
        /// too, so "a b\tc" gives "abc".
        /// </summary>
        public static String exceptBlank(String s)
        {
            if (s == null || s.Length < 1) return s;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Keeps only characters above the space (code 32), less anything listed in EXCEPT.
                if (c > 32 && EXCEPT.IndexOf(c) < 0) sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
