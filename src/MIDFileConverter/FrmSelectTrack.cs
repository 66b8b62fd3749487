/*
 * Dialog that lists the tracks of a score and shows the note count and lyric text of the chosen
 * track. It lets the user type lyrics, and on saving it passes the chosen track's index to the
 * trackSelected handlers and closes. setTrackList must run first, since it fills the list and
 * alInd, which maps list rows to track indices. selectTrack moves text between the text box and
 * the track's phonetic data. It loads on list clicks and after the lyrics editor reports a change,
 * and it stores when the box loses focus or before the editor opens. When saving with lyric entry
 * off, every track's text is cleared.
 */
using System;
using System.Windows.Forms;

namespace MIDFileConverter {
        public partial class FrmSelectTrack : Form {

                private event TrackSelectedEvent trackSelected;
                /// <summary>
                /// List row to track index; setTrackList adds one entry per track in order, so
                /// entry i holds i.
                /// </summary>
                private System.Collections.ArrayList alInd;
                private MIDFileConverter.Data.ScoreDataList sd;

                public FrmSelectTrack() {
                        InitializeComponent();
                        // Font scaling may have grown the form past the designer's fixed size, which
                        // would hide the bottom row; keep it fixed at the scaled size.
                        this.MinimumSize = this.MaximumSize = this.Size;
                        this.Text = MIDFileConverter.Properties.Resources.DIALOG_NAME_0;
                        this.label2.Text = "";
                        this.label4.Text = "0";
                        this.checkBox1.Checked = false;
                        this.textBox1.Enabled = false;
                        this.listBox1.DoubleClick += new EventHandler( this.listBox1_DoubleClick );
                        this.listBox1.Click += new EventHandler( this.listBox1_Click );
                        this.textBox1.LostFocus += new EventHandler( this.textBox1_LostFocus );
                        this.textBox1.KeyUp += new KeyEventHandler( this.textBox1_KeyUp );
                        // Clicks on the form itself go to textBox1_Click, which turns lyric entry
                        // on when the pointer is over the text box.
                        this.Click += new EventHandler( this.textBox1_Click );
                }

                public event TrackSelectedEvent trackSelectedEventHandle {
                        add {
                                this.trackSelected += value;
                        }
                        remove {
                                this.trackSelected -= value;
                        }
                }

                public delegate void TrackSelectedEvent( SelectData sd );

                /// <summary>
                /// Replaces the list, preselects the first track that has notes and loads it;
                /// listBox1_Click is called directly because setting SelectedIndex does not raise
                /// Click. With track 0 without notes and track 1 with notes, row 1 is selected. If
                /// no track has notes, nothing is selected and the labels keep their prior text.
                /// </summary>
                public void setTrackList( MIDFileConverter.Data.ScoreDataList sdl ) {
                        alInd = new System.Collections.ArrayList();
                        this.sd = sdl;
                        int firstTrackIndex = -1;
                        this.listBox1.Items.Clear();
                        for ( int i = 0; i < sd.countOfTracks; i++ ) {
                                string trackname = sd.getTrack( i ).trackName;
                                if ( trackname == null ) {
                                        trackname = MIDFileConverter.Properties.Resources.MSG_WARN_NO_NAME;
                                }
                                if ( firstTrackIndex < 0 && sd.getTrack( i ).hasNotes() ) {
                                        firstTrackIndex = alInd.Count;
                                }
                                this.listBox1.Items.Add( ((trackname == null) ? MIDFileConverter.Properties.Resources.STATIC_UNKNOWN_TRACKNAME : trackname) );
                                alInd.Add( i );
                        }
                        if ( firstTrackIndex >= 0 ) {
                                this.listBox1.SelectedIndex = firstTrackIndex;
                                this.listBox1_Click( null, null );
                        }
                        this.Refresh();
                }

                private void textBox1_KeyUp( object sender, KeyEventArgs e ) {
                        // Shows the plain text length, replacing the count of used characters that
                        // selectTrack appends.
                        this.label4.Text = this.textBox1.TextLength.ToString();
                        // KeyCode carries no modifier bits, so XOR with Modifiers acts as OR;
                        // Ctrl+A gives Keys.A | Keys.Control (0x41 | 0x20000) and selects all
                        // text.
                        switch ( (e.KeyCode ^ e.Modifiers) ) {
                                case Keys.A | Keys.Control:
                                        this.textBox1.SelectAll();
                                        break;
                        }
                }

                private void textBox1_Click( object sender, EventArgs e ) {
                        Control c = this.GetChildAtPoint( this.PointToClient( MousePosition ) );
                        if ( c != null && this.textBox1.Name.Equals( c.Name ) ) {
                                this.checkBox1.Checked = true;
                        }
                }

                /// <summary>
                /// i is a list row. With setLoad true, the track's phonetic text is copied into the
                /// box; with false, the box text is stored into the track. The box is enabled, and
                /// true returned, only when lyric entry is on and the track has at least one note;
                /// e.g. entry on with 0 notes disables it.
                /// </summary>
                private bool selectTrack( int i, bool setLoad ) {
                        MIDFileConverter.Data.TrackData td = this.sd.getTrack( (int)this.alInd[i] );
                        int notecount = td.getNotes().Count;
                        if ( !setLoad ) {
                                td.getPhoneic().setText( this.textBox1.Text );
                        } else {
                                this.textBox1.Text = td.getPhoneic().getText();
                        }
                        this.label2.Text = notecount.ToString();
                        if ( checkBox1.Checked ) {
                                this.label4.Text = this.textBox1.TextLength.ToString() + " (使用音数：" + td.getPhoneic().countOfChars() + ")";
                        } else {
                                this.label4.Text = "0";
                        }
                        if ( !this.checkBox1.Checked || notecount < 1 ) {
                                this.textBox1.Enabled = false;
                                return false;
                        } else {
                                this.textBox1.Enabled = true;
                                return true;
                        }
                }

                /// <summary>
                /// Stores the edited text to the selected track whenever the box loses focus;
                /// without a selection nothing is stored.
                /// </summary>
                private void textBox1_LostFocus( object sender, EventArgs e ) {
                        int item = this.listBox1.SelectedIndex;
                        if ( item < 0 ) {
                                return;
                        }
                        this.selectTrack( item, false );
                }

                private void listBox1_Click( object sender, EventArgs e ) {
                        int item = this.listBox1.SelectedIndex;
                        if ( item < 0 ) {
                                return;
                        }
                        this.selectTrack( item, true );
                }

                /// <summary>
                /// Only toggles the box; the track's text is not changed here, and label4 shows the
                /// plain length without the used-character count.
                /// </summary>
                private void checkBox1_CheckedChanged( object sender, EventArgs e ) {
                        this.textBox1.Enabled = this.checkBox1.Checked;
                        if ( this.checkBox1.Checked ) {
                                this.label4.Text = this.textBox1.TextLength.ToString();
                        } else {
                                this.label4.Text = "0";
                        }
                        this.textBox1.Focus();
                }

                private void button1_Click( object sender, EventArgs e ) {
                        int itemIndex = this.listBox1.SelectedIndex;
                        if ( itemIndex < 0 ) {
                                MessageBox.Show( MIDFileConverter.Properties.Resources.MSG_WARN_SELECTPLZ, MIDFileConverter.Properties.Resources.PRODUCT_NAME );
                                return;
                        }
                        MIDFileConverter.Data.TrackData td = sd.getTrack( (int)alInd[itemIndex] );
                        int notecount = td.getNotes().Count;
                        if ( notecount < 1 ) {
                                MessageBox.Show( MIDFileConverter.Properties.Resources.MSG_WARN_NO_NOTES, MIDFileConverter.Properties.Resources.PRODUCT_NAME );
                                return;
                        }
                        // With lyric entry off, every track's lyrics are cleared instead.
                        if ( this.checkBox1.Checked ) {
                                // phlen comes from the text already stored on the track, not from
                                // the box. With 12 notes and 14 characters the user must answer
                                // Yes, after which the box text is stored; any other answer
                                // returns without closing.
                                int phlen = td.getPhoneic().countOfChars();
                                if ( notecount < phlen ) {
                                        if ( MessageBox.Show( MIDFileConverter.Properties.Resources.MSG_CONF_OVERLENGTH, MIDFileConverter.Properties.Resources.DIALOG_NAME_0, MessageBoxButtons.YesNo ) != DialogResult.Yes ) {
                                                return;
                                        }                                        this.selectTrack( itemIndex, false );
                                }
                        } else {
                                for ( int i = 0; i < sd.countOfTracks; i++ ) {
                                        sd.getTrack( i ).setText( "" );
                                }
                        }
                        // The handler gets the track index from alInd, not the list row; the form
                        // closes whether or not a handler is attached.
                        if ( this.trackSelected != null ) {
                                SelectData selection = new SelectData();
                                selection.selectedIndex = (int)alInd[itemIndex];
                                this.trackSelected.Invoke( selection );
                        }
                        this.Close();
                }

                private void button2_Click( object sender, EventArgs e ) {
                        this.Close();
                }

                private void listBox1_DoubleClick( object sender, EventArgs e ) {
                        // A double click on a row saves exactly as the save button does, with the
                        // same checks.
                        this.button1_Click( sender, e );
                }

                private void label5_Click( object sender, EventArgs e ) {
                        int item = this.listBox1.SelectedIndex;
                        if ( item < 0 ) {
                                return;
                        }
                        // The box's text reaches the track now, as the box loses focus only after
                        // the editor has read the lyrics.
                        this.selectTrack( item, false );
                        // From here item is a track index, as hasNotes and the editor use.
                        item = (int)this.alInd[item];
                        MIDFileConverter.Data.TrackData td = this.sd.getTrack( item );
                        if ( !td.hasNotes() ) {
                                MessageBox.Show( MIDFileConverter.Properties.Resources.MSG_WARN_NO_NOTES, MIDFileConverter.Properties.Resources.PRODUCT_NAME );
                                return;
                        }
                        FrmLirycsEditor frLr = new FrmLirycsEditor();
                        frLr.lirycsChangedEventHandler += new FrmLirycsEditor.ChangeLirycsEvent( this.frLr_lirycsChangedEventHandler );
                        frLr.setScoreData( this.sd, item );
                        // ShowDialog blocks until the editor closes; changes it reports arrive
                        // meanwhile through frLr_lirycsChangedEventHandler.
                        frLr.ShowDialog();
                }

                private void frLr_lirycsChangedEventHandler( ChangeedLirycsEvent ce ) {
                        // Reloads the box from the track; the editor's track index is used as a
                        // list row, which holds because alInd maps each row to the same number.
                        selectTrack( ce.selectedTrack, true );
                }

        }
}
