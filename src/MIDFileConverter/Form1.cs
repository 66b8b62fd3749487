/*
 * Main window that reads a MIDI or FSC score file, lists its contents in the read-only text box,
 * and saves one chosen track as a VSQ file. A file can come from the open menu, Ctrl+O or drag and
 * drop, and each of these ends in readMidFile, which keeps the reader in sr and the path in
 * lastFn. Saving and the lyric editor both need sr to be set and the score to have notes. Saving
 * goes from cmSaveVsq_Click to the track selection dialog, whose event handler asks for the output
 * name and calls saveVsqFile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;

using MIDFileConverter.IO;
using MIDFileConverter.Util;
using MIDFileConverter.Data;
using MIDFileConverter.Data.Vsq;

namespace MIDFileConverter {
    public partial class Form1 : Form{
        /// <summary>
        /// Labels appended after a control change's name in the report, keyed by uint controller
        /// number; a Hashtable lookup finds an entry only when the key is the same boxed type.
        /// </summary>
        Hashtable htConvTg = null;
        ScoreFileReader sr;
        string lastFn = null;
        public Form1(){
            if (htConvTg == null) {
                htConvTg = new Hashtable();
                htConvTg.Add(11u, "Dynamics");
                htConvTg.Add(17u, "Breathiness");
                htConvTg.Add(74u, "Brightness");
                htConvTg.Add(18u, "Cleaness");
                htConvTg.Add(71u, "Opening");
                htConvTg.Add(19u, "Gender");
                htConvTg.Add(1u, "V.Depth");
            }

            // The designer builds the controls here, so textBox1 and cmEdit exist only after this
            // call and the handlers below must be attached after it.
            InitializeComponent();
            this.Text = Properties.Resources.PRODUCT_NAME;
            this.DragEnter += new DragEventHandler(Form1_DragEnter);
            this.DragDrop += new DragEventHandler(Form1_DragDrop);
            this.Disposed += new EventHandler(Form1_Disposed);
            this.textBox1.KeyDown += new KeyEventHandler(Form1_KeyDown);
            this.cmEdit.Visible = false;   // 歌詞エディタは当面お蔵入り。
        }

        void Form1_Disposed(object sender, EventArgs e){
        }

        /// <summary>
        /// The drop is accepted only for exactly one existing file whose lowercased path ends in
        /// the MID or FSC extension; otherwise Effect keeps its default and Windows refuses the
        /// drop.
        /// </summary>
        private void Form1_DragEnter(object sender, DragEventArgs e){
            if(!e.Data.GetDataPresent(DataFormats.FileDrop)){
                return;
            }
            // ドラッグ中のファイルやディレクトリの取得
            string[] drags = (string[])e.Data.GetData(DataFormats.FileDrop);

            // ファイル以外は受け付けない
            if(drags.Length > 1) return;
            if(!File.Exists(drags[0])) return;
            if((!drags[0].ToLower().EndsWith("." + Properties.Resources.EXT_MID))
                && (!drags[0].ToLower().EndsWith("." + Properties.Resources.EXT_FSC))){
                return;
            }            
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The count and existence checks are repeated, but not the extension check, which
        /// DragEnter has already applied.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e){
            if(!e.Data.GetDataPresent(DataFormats.FileDrop)){
                return;
            }

            // ドラッグ中のファイルやディレクトリの取得
            string[] drags = (string[])e.Data.GetData(DataFormats.FileDrop);

            // ファイル以外は受け付けない
            if(drags.Length > 1) return;
            if(!File.Exists(drags[0])) return;

            this.readMidFile(drags[0]);
        }

        private void cmExit_Click(object sender, EventArgs e){
            this.Close();
        }

        /// <summary>
        /// KeyCode combined with Modifiers gives the full key, so Ctrl+O matches Keys.Control |
        /// Keys.O. The handler is attached to the text box, so the shortcuts work only while it has
        /// focus, and Ctrl+P and Ctrl+R do nothing.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e){
            switch((e.KeyCode | e.Modifiers)){
                case Keys.Control | Keys.I:
                    cmLyricsEdit_Click(null, null);
                    break;
                case Keys.Control | Keys.O:
                    this.cmMidRead_Click(null, null);
                    break;
                case Keys.Control | Keys.S:
                    this.cmSaveVsq_Click(null, null);
                    break;
                case Keys.Control | Keys.A:
                    this.textBox1.SelectAll();
                    break;
                case Keys.Control | Keys.Q:
                    this.cmExit_Click(null, null);
                    break;
                case Keys.Control | Keys.P:
                case Keys.Control | Keys.R:
                    break;
                default:
                    break;
            }
        }

        private void cmAboutM2V_Click(object sender, EventArgs e){
            FrmAboutDlg fad = new FrmAboutDlg();
            fad.ShowDialog();
        }

        private void cmMidRead_Click(object sender, EventArgs e){
            // The two read filters are joined with "|" into one filter string, and the file name
            // is cleared so the dialog does not offer the designer's default name.
            openFileDialog1.Filter = Properties.Resources.FILTER_READ + "|" + Properties.Resources.FILTER_READ2;
            openFileDialog1.DefaultExt = "*." + Properties.Resources.EXT_MID;
            openFileDialog1.FileName = "";
            DialogResult result = openFileDialog1.ShowDialog();

            if(result != DialogResult.OK) return;
            string fn = openFileDialog1.FileName;
            if(fn == null || fn.Length < 1){
                MessageBox.Show(Properties.Resources.MSG_ERR_FILEERROR, Properties.Resources.PRODUCT_NAME);                
                return;
            }
            readMidFile(fn);
        }

        /// <summary>
        /// Reads the file into a new reader and shows its score. lastFn is set before reading, so
        /// even a failed read changes the name later proposed when saving. The text box stays
        /// hidden while reportScore fills it line by line.
        /// </summary>
        private void readMidFile(string sFn){
            this.lastFn = sFn;
            this.textBox1.Clear();
            this.textBox1.Visible = false;

            FileStream fs = null;
            try{
                // OpenOrCreate creates an empty file when the name does not exist; the drag and
                // drop paths check File.Exists before calling this. Reading only, a read-only file
                // opens too.
                fs = new FileStream(sFn, FileMode.OpenOrCreate, FileAccess.Read);
                // The reader is chosen by the FSC extension alone, so any other name, such as a
                // dropped file, goes to the SMF reader.
                if(!sFn.ToLower().EndsWith(Properties.Resources.EXT_FSC)){
                    sr = new SMFReader();
                }else{
                    sr = new FSCReader();
                }
                sr.readAll(fs);
                this.Text = Properties.Resources.PRODUCT_NAME + " - " + sFn;
                reportScore(sr.getScore());
            }catch(Exception e){
                // After a failed read the text box is shown again, cleared, and no score is kept.
                sr = null;
                this.textBox1.Visible = true;
                throw e;
            }finally{
                // The stream is closed both after a good read and when the exception is rethrown.
                if(fs != null) fs.Close();
            }
            // Red text marks a score without notes, which cmSaveVsq_Click and cmLyricsEdit_Click
            // also refuse.
            this.textBox1.ForeColor = (sr.getScore().hasNotes()) ? System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowText) : System.Drawing.Color.Red;
            this.textBox1.Visible = true;
        }

        private void cmSaveVsq_Click(object sender, EventArgs e){
            if(sr == null){
                MessageBox.Show(Properties.Resources.MSG_WARN_NO_TARGET, Properties.Resources.PRODUCT_NAME);
                return;
            }
            if(!sr.getScore().hasNotes()){
                MessageBox.Show(Properties.Resources.MSG_WARN_NO_NOTES, Properties.Resources.PRODUCT_NAME);
                return;
            }
            // A new dialog is made on each save; the file is written only if the dialog raises its
            // track-selected event, handled in frmSt_trackSelectedEventHandle.
            FrmSelectTrack frmSt = new FrmSelectTrack();
            frmSt.trackSelectedEventHandle += new FrmSelectTrack.TrackSelectedEvent(frmSt_trackSelectedEventHandle);
            frmSt.setTrackList(sr.getScore());
            frmSt.ShowDialog();
        }

        private void cmLyricsEdit_Click(object sender, EventArgs e){
            if(sr == null){
                MessageBox.Show(Properties.Resources.MSG_WARN_NO_TARGET, Properties.Resources.PRODUCT_NAME);
                return;
            }
            if(!sr.getScore().hasNotes()){
                MessageBox.Show(Properties.Resources.MSG_WARN_NO_NOTES, Properties.Resources.PRODUCT_NAME);
                return;
            }
            // The editor is opened on the first track that has notes; p stays -1 only if no track
            // has any.
            int p = -1;
            for(int i=0; i<sr.getScore().countOfTracks; i++){
                if(sr.getScore().getTrack(i).hasNotes()){
                    p = i;
                    break;
                }
            }
            if(p < 0) return;
            FrmLirycsEditor frmLr = new FrmLirycsEditor();
            frmLr.lirycsChangedEventHandler += new FrmLirycsEditor.ChangeLirycsEvent(frLr_lirycsChangedEventHandler);
            frmLr.setScoreData(sr.getScore(), p);
            frmLr.ShowDialog();
        }

        /// <summary>
        /// Changes reported by the lyric editor are not applied to the score here.
        /// </summary>
        void frLr_lirycsChangedEventHandler(ChangeedLirycsEvent ce){
        }



        void frmSt_trackSelectedEventHandle(SelectData sd){
            int targetTrack = sd.selectedIndex;
            // The suggested name is the part of lastFn between the last backslash and the last
            // dot: for C:\songs\a.mid, i is 8 and j is 10, so Substring(9, 1) gives "a" and the
            // name becomes "a." plus the VSQ extension.
            int i = lastFn.LastIndexOf("\\");
            int j = lastFn.LastIndexOf(".");

            this.saveFileDialog1.Filter = Properties.Resources.FILTER_WRITE;
            this.saveFileDialog1.DefaultExt = "*." + Properties.Resources.EXT_VSQ;
            this.saveFileDialog1.FileName = lastFn.Substring(i + 1, (j - i - 1)) + "." + Properties.Resources.EXT_VSQ;
            DialogResult result = saveFileDialog1.ShowDialog();

            if(result != DialogResult.OK) return;
            string fn = saveFileDialog1.FileName;
            if(fn == null || fn.Length < 1){
                MessageBox.Show(Properties.Resources.MSG_ERR_FILEERROR, Properties.Resources.PRODUCT_NAME);
                return;
            }
            saveVsqFile(fn, targetTrack);
        }


        private void saveVsqFile(string sFn, int targetTrack){
            if(sr == null || sFn == null) return;

            FileStream fs = null;
            try{
                // FileMode.Create replaces an existing file of the same name.
                fs = new FileStream(sFn, FileMode.Create);
                VSQWriter vs = new VSQWriter();
                vs.writeVSQ(fs, sr.getScore(), targetTrack);
                // The confirmation appears only after writeVSQ returns without throwing.
                MessageBox.Show(Properties.Resources.MSG_CONF_DONESAVE, Properties.Resources.PRODUCT_NAME);
            }catch(Exception e){
                throw e;
            }finally{
                if(fs != null) fs.Close();
            }
        }

        private void reportScore(ScoreDataList sc){
            this.textBox1.Text = "";
            outText("= start ==============================");
            outText("TotalBytesLength: " + sc.totalBytesLength);
            // A negative smfver marks a score that was not read from an SMF file.
            outText("SMFVer: " + ((sc.smfver < 0) ? "* not smf *" : sc.smfver.ToString()));
            outText("Timebase: " + sc.timebase);
            outText("CountOfTracks: " + sc.countOfTracks);
            outText("Tempo: " + sc.tempo);
            outText("Beats: " + ((sc.beats != null) ? sc.beats.getValueAsString() : ""));

            for(int i=0; i<sc.countOfTracks; i++){
                TrackData td = sc.getTrack(i);
                outText("======================================");
                outText("Track Name: " + td.trackName);
                outText(i, "ByteLength of Track: " + td.bytelength);
                outText("- notes ---");
                ArrayList al = td.getNotes();
                for(int j=0; j<al.Count; j++){
                    SimpleNote sn = (SimpleNote)al[j];
                    // Note names come from the pitch class and note / 12, so note 60 prints as the
                    // first NOTES entry followed by 5.
                    outText(i, "tick:" + sn.tick + " duration:" + sn.duration
                        + " note:" + sn.note + "(" + ConvUtil.NOTES[sn.note % 12] + (int)(sn.note / 12) + ") velocity = " + sn.velocity);
                }
                outText("- controls ---");
                for(int j=0; j<td.countOfSegments; j++){
                    DataSegment ds = td.getSegment(j);
                    MIDIStatus mst = ds.status;
                    string s = null;
                    string subs = null;

                    if(mst == MIDIStatus.CONTROL_CHANGE){
                        s = " CC#" + mst.substatus.ToString("X2") + " (" + MIDIData.getCcName(mst.substatus) + ")";
                        // Controller numbers found in htConvTg also get their label, such as "
                        // (Dynamics)" for controller 11.
                        subs = (string)htConvTg[mst.substatus];
                        if(subs != null) subs = " (" + subs + ")";

                    }else if(mst == MIDIStatus.META_EVENT){
                        s = " CC#" + mst.substatus.ToString("X2") + " (" + MIDIData.getMetaName(mst.substatus) + ")";
                        uint uiSubs = mst.substatus;
                        switch(uiSubs){
                            // 0x51 is the SMF set-tempo meta event, whose data bytes are also
                            // shown as one number.
                            case 0x51:
                                subs = " (" + ds.getValueAsULong() + ")";
                                break;
                        }
                    }else{
                        s = " " + mst.ToString();
                    }
                    // Each event line shows its tick, status byte in hex, event name, data length,
                    // raw value and any extra label.
                    outText(i, "tick:" + ds.ticks + " - " + mst.statusByte.ToString("X2") + s + " value(len:" + mst.dataLength + ")=" + ds.getValueAsString()
                            + ((subs != null) ? subs : (""))
                        );
                }
            }
            outText("= end ==============================");
        }

        /// <summary>
        /// Lines end in CRLF so the multiline text box breaks them.
        /// </summary>
        private void outText(string s){
            this.textBox1.AppendText(s + "\r\n");
        }

        private void outText(int tr, string s){
            this.textBox1.AppendText("track:" + tr + " " + s + "\r\n");
        }
    }
}
