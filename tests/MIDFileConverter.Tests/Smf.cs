using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

// The forms share one display and message loop; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIDFileConverter.Tests
{
    /// <summary>
    /// Builds Standard MIDI Files and FSC files as bytes, and reaches the forms' private members
    /// the way their own event handlers do.
    /// </summary>
    static class Smf
    {
        public static byte[] Vlq(uint v)
        {
            var b = new List<byte> { (byte)(v & 0x7F) };
            while ((v >>= 7) > 0) b.Insert(0, (byte)(0x80 | (v & 0x7F)));
            return b.ToArray();
        }

        /// <summary>Each track is a list of (delta, event bytes); end of track is added.</summary>
        public static byte[] File(ushort format, ushort timebase, params (uint dt, byte[] ev)[][] tracks)
        {
            var f = new List<byte>();
            f.AddRange(new byte[] { 0x4D, 0x54, 0x68, 0x64, 0, 0, 0, 6, 0, (byte)format, 0, (byte)tracks.Length, (byte)(timebase >> 8), (byte)timebase });
            foreach (var t in tracks)
            {
                var d = new List<byte>();
                foreach (var (dt, ev) in t) { d.AddRange(Vlq(dt)); d.AddRange(ev); }
                d.AddRange(new byte[] { 0, 0xFF, 0x2F, 0 });
                f.AddRange(new byte[] { 0x4D, 0x54, 0x72, 0x6B, 0, 0, (byte)(d.Count >> 8), (byte)d.Count });
                f.AddRange(d);
            }
            return f.ToArray();
        }

        /// <summary>The FSC layout FSCReader reads: 20-byte note records after the headers.</summary>
        public static byte[] Fsc(ushort timebase, params (uint start, uint length, byte note, byte vel)[] notes)
        {
            var f = new List<byte>();
            f.AddRange(new byte[] { 0x46, 0x4C, 0x68, 0x64, 0, 0, 0, 0, 0, 0, 0, 0, (byte)timebase, (byte)(timebase >> 8) });
            f.AddRange(new byte[] { 0x46, 0x4C, 0x64, 0x74 });
            f.AddRange(new byte[16]);
            f.Add((byte)(notes.Length * 20));
            foreach (var n in notes)
            {
                f.AddRange(BitConverter.GetBytes(n.start)); f.AddRange(new byte[4]);
                f.AddRange(BitConverter.GetBytes(n.length));
                f.Add(n.note); f.AddRange(new byte[4]); f.Add(n.vel); f.AddRange(new byte[2]);
            }
            return f.ToArray();
        }

        public static string Save(string ext, byte[] data)
        {
            string fn = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + ext);
            System.IO.File.WriteAllBytes(fn, data);
            return fn;
        }

        public static T Read<T>(byte[] data) where T : IO.ScoreFileReader, new()
        {
            var r = new T();
            using (var fs = new MemoryFile(data)) Assert.Equal(IO.ScoreFileReader.NO_ERROR, r.readAll(fs));
            return r;
        }

        /// <summary>Opens the file in the main window, as File > open does, and returns the score.</summary>
        public static Data.ScoreDataList Open(string ext, byte[] data, out string dump, out System.Drawing.Color color)
        {
            using (var f = new Form1())
            {
                Call(f, "readMidFile", Save(ext, data));
                var box = Field<System.Windows.Forms.TextBox>(f, "textBox1");
                dump = box.Text;
                color = box.ForeColor;
                return Field<IO.ScoreFileReader>(f, "sr").getScore();
            }
        }

        /// <summary>
        /// Runs open, which shows a T modally, and meanwhile act on that T; closes it if act did not.
        /// </summary>
        public static void WhileShown<T>(Action open, Action<T> act) where T : System.Windows.Forms.Form
        {
            Exception err = null;
            bool acted = false;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                T f = null;
                foreach (var o in System.Windows.Forms.Application.OpenForms) if (o is T) f = (T)o;
                try { act(f); acted = true; }
                catch (Exception x) { err = x; }
                finally { if (f != null && !f.IsDisposed && f.Visible) f.Close(); }
            };
            timer.Start();
            open();
            timer.Dispose();
            if (err != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(err).Throw();
            Assert.True(acted);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }

    /// <summary>The readers take a FileStream: a temporary file holding the bytes.</summary>
    class MemoryFile : FileStream
    {
        public MemoryFile(byte[] data) : base(Smf.Save("bin", data), FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose) { }
    }
}
