/*
 * Static helpers for short MIDI messages, variable-length delta times and byte order. Note
 * messages are packed into an int with the status byte lowest, then the note number, then
 * velocity. calcDeltaTime packs a tick value into SMF variable-length bytes held in a uint,
 * storeTo appends a value's bytes most significant first, and readDeltaTime reads them back, so
 * test can check the round trip.
 */
using System;
using System.Collections;

namespace MIDFileConverter.Util {
    static class MIDIUtil {
        // デフォルト(省略値)
        public const int DEFAULT_NOTE = 60;
        public const int DEFAULT_VELOCITY = 100;
        public const int DEFAULT_OCTAVE = 5;
        public const int DEFAULT_CHANNEL = 0;
        public const int DEFAULT_PROGRAM = 0;
        // MIDIメッセージ
        public const int NOTE_ON = 0x90;
        public const int NOTE_OFF = 0x80;

        /// <summary>
        /// ノートオンメッセージを作る
        /// </summary>
        public static int msgNoteOn(int channel, int octave, string note, int vel) {
            // Returns -1 when the channel or the note name cannot be used; velocity is clamped to
            // 0 through 127.
            if(channel < 0 || channel > 15) return -1;
            int noteNum = ConvUtil.noteToNum(octave, note);
            if(noteNum < 0) return -1;
            if(vel < 0) vel = 0;
            if(vel > 127) vel = 127;
            // Example: channel 0, note number 60, velocity 100 gives 100*0x10000 + 60*256 + 0x90 =
            // 0x643C90.
            return (vel * 0x10000) + (noteNum * 256) + NOTE_ON + channel; //  bxxxxxxxx 00kkkkkk cccccccc
        }

        /// <summary>
        /// ノートオフメッセージを作る
        /// </summary>
        public static int msgNoteOff(int channel, int octave, string note) {
            if(channel < 0 || channel > 15) return -1;
            int noteNum = ConvUtil.noteToNum(octave, note);
            if(noteNum < 0) return -1;
            return (noteNum * 256) + NOTE_OFF + channel; //  bxxxxxxxx 00kkkkkk cccccccc
        }

        /// <summary>
        /// 受信したバイトデータを、正常系のデータに変換する
        /// </summary>
        public static uint toSignalBytes(int b1, int b2, int b3) {
            // b1 becomes the lowest byte: 0x90, 0x3C, 0x64 gives 0x643C90.
            return (uint)(b3*0x10000 + b2 * 256 + b1);
        }

        /// <summary>
        /// 独自フォーマット用のリバース
        /// </summary>
        public static uint endianReverse(int i) {
            // For values up to 0xFFFFFF the low and third bytes swap and the middle stays:
            // 0x643C90 becomes 0x903C64.
            return (uint)((i / 0x10000) + (i & 0xff00) + (i & 0xff) * 0x10000);
        }
        /// <summary>
        /// Intel(?) -> Motorola
        /// </summary>
        public static uint endianReverseR(uint i) {
            // Reverses all four bytes: 0x12345678 becomes 0x78563412.
            return ((i & 0xff) << 24) + ((i & 0xff00) << 8) + ((i & 0xff0000) >> 8) + ((i & 0xff000000) >> 24);
        }

        /// <summary>
        /// Each pass takes the next 7 bits and places them one byte higher, setting the top bit on
        /// every byte above the lowest that still carries value. Example 200: the first pass gives
        /// 0x48, the second 0x81, so the result is 0x8148, which read high byte first is the SMF
        /// encoding 81 48.
        /// </summary>
        public static uint calcDeltaTime(uint deltaValue) {
            uint ret = 0;
            for(uint i = 0; i < 4; i++) {
                uint filt = deltaValue % 128;
                uint next = deltaValue / 128;
                if(i > 0 && deltaValue > 0) {
                    filt = filt + 128;
                }
                ret += (uint)Math.Pow(256, i) * filt;
                deltaValue = next;
            }
            return ret;
        }
        /// <summary>
        /// 下限-上限テスト用
        /// </summary>
        public static uint test(uint v) {
            // Example: test(0x8148) stores the bytes 81 48 and reads them back as 200, the value
            // that calcDeltaTime encoded.
            ArrayList al = new ArrayList();
            storeTo(ref al, v, -1);
            int i = 0;
            return readDeltaTime(al, 0, out i);
        }

        /// <summary>
        /// A bytes count of zero or more writes exactly that many low-order bytes, so 0x1234 with 3
        /// gives 00 12 34; a negative count writes as many as the value needs, and one zero byte
        /// for 0.
        /// </summary>
        public static void storeTo(ref ArrayList tmp, uint v, int bytes) {
            ArrayList al = new ArrayList();
            uint uOrg = v;
            for(int i = 0; i < bytes || (bytes < 0 && (uOrg > 0 || i == 0)); i++, uOrg /= 0x100) {
                al.Add((byte)(uOrg % 256));
            }
            for(int i = al.Count - 1; i >= 0; i--) {
                tmp.Add((byte)al[i]);
            }
        }
        /// <summary>
        /// デルタタイムのバイトデータから、tick値を推測する
        /// </summary>
        public static uint readDeltaTime(ArrayList al, int pos, out int newPos) {
            uint ret = 0x00;
            int p = pos;
            // A value cut off by the end of the data stops there, with newPos at the end.
            for(uint i = 0; i < 4 && p < al.Count; i++) {
                byte b = (byte)al[p++];
                uint fil = (uint)(b & 0x7f);
                // NOTE_OFF (0x80) serves as the continuation-bit mask; a byte without it ends the
                // value.
                if((b & NOTE_OFF) == 0) {
                    ret += fil;
                    break;
                }
                // A continuation byte's 7 bits join the value collected so far, and the whole
                // is shifted up for the next byte, as in SMF.
                ret = (ret + fil) << 7;
            }
            newPos = p;
            return ret;
        }

        /// <summary>
        /// Reads groups with the least significant 7 bits first, so C8 01 gives 72 + 1*128 = 200.
        /// </summary>
        public static uint readDeltaTimeR(ArrayList al, int pos, out int newPos) {
            uint ret = 0x00;
            int p = pos;
            for(uint i = 0; i < 4; i++) {
                byte b = (byte)al[p++];
                uint fil = (uint)((b & 0x7f) * Math.Pow(128, i));
                ret += fil;
                if((b & NOTE_OFF) == 0) {
                    break;
                }
            }
            newPos = p;
            return ret;
        }
    }
}
