/*
 * Holds one MIDI event as a delta time in ticks, a status object and an array of data values, and
 * decodes those values as a big-endian or little-endian integer or as text. The data array is
 * created only by the first setValue call and sized from status.dataLength, so status must be
 * assigned before any setValue. Readers other than getValue also need that array to exist already.
 */
using System;

namespace MIDFileConverter.Data
{
    public class DataSegment
    {
        private uint dtime;
        private MIDIStatus mst;
        private uint[] data;
        public DataSegment() {}
        public uint ticks
        {
            get
            {
                return dtime;
            }
            set
            {
                dtime = value;
            }
        }
        /// <summary>
        /// Requires an earlier setValue call, since only setValue creates the array.
        /// </summary>
        public int getValueLength()
        {
            return data.Length;
        }
        public uint getValue(int index)
        {
            if (data == null) return 0;
            return data[index];
        }
        /// <summary>
        /// Reads the values as big-endian bytes: {0x07,0xA1,0x20} gives 0x07A120 = 500000; more
        /// than eight entries returns ulong.MaxValue instead.
        /// </summary>
        public ulong getValueAsULong()
        {
            if (data.Length > 8) return ulong.MaxValue;
            ulong ret = 0;
            for (int i = 0; i < data.Length; i++ )
            {
                ret <<= 8;
                ret += data[i];
            }
            return ret;
        }

        /// <summary>
        /// Same as getValueAsULong but reads the last value as the most significant byte, so
        /// {0x20,0xA1,0x07} also gives 500000.
        /// </summary>
        public ulong getValueAsULongRev()
        {
            if (data.Length > 8) return ulong.MaxValue;
            ulong ret = 0;
            for (int i = data.Length-1; i>=0; i--)
            {
                ret <<= 8;
                ret += data[i];
            }
            return ret;
        }
        /// <summary>
        /// Meta events with substatus 0x01 to 0x09 decode as text, and substatus 0x58 formats as a
        /// time signature. Anything else lists each value, so {60,100} becomes "[0]60 [1]100 ".
        /// </summary>
        public String getValueAsString()
        {
            if (mst == Data.MIDIStatus.META_EVENT) {
                if( mst.substatus == 0x03 ||
                    mst.substatus == 0x01 ||
                    mst.substatus == 0x04 ||
                    mst.substatus == 0x08 ||
                    mst.substatus == 0x05 ||
                    mst.substatus == 0x09 ||
                    mst.substatus == 0x07 ||
                    mst.substatus == 0x06 ||
                    mst.substatus == 0x02)
                {
                    // An empty text event yields null rather than an empty string.
                    if (data.Length < 1) return null;
                    byte[] bytes = new byte[data.Length];
                    for (int i = 0; i < data.Length; i++)bytes[i] = (byte)data[i];
                    return Util.ConvUtil.fromByteArray(bytes);
                }else if(mst.substatus == 0x58)
                {
                    // The denominator is stored as a power of two: data {4,2,24,8} gives "4/4
                    // (clock/beats=24, 32inBeat=8)".
                    return data[0]+"/"+((uint)Math.Pow(2.0,data[1]))+" (clock/beats="+data[2]+", 32inBeat="+data[3]+")";
                }
            }
            String ret = "";
            for(int i=0;i<data.Length;i++)ret += "["+i+"]"+data[i]+" ";
            return ret;
        }
        public MIDIStatus status
        {
            get
            {
                return mst;
            }
            set
            {
                mst = value;
            }
        }
        public void setValue(uint vl)
        {
            // The array keeps the size it was given here, so changing status.dataLength later does
            // not resize it.
            if (data == null) data = new uint[mst.dataLength];
            data[0] = vl;
        }
        public void setValue(int pos, uint vl)
        {
            if(data==null) data = new uint[mst.dataLength];
            data[pos] = vl;
        }
        /// <summary>
        /// Copies up to dataLength entries starting at list index pos. It stops at the end of the
        /// list and leaves later slots at 0. Each list element is unboxed as a byte, so the list
        /// must hold bytes.
        /// </summary>
        public void setValue(System.Collections.ArrayList al, int pos, int lns)
        {
            int lnsm = mst.dataLength;
            if (data == null) data = new uint[mst.dataLength];
            for (int i = pos, j = 0; i < al.Count && j < lnsm; j ++)
            {
                data[j] = (byte)al[i++];
            }
        }
    }
}
