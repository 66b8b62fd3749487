namespace MIDFileConverter {
        partial class FrmSelectTrack {

                private System.ComponentModel.IContainer components = null;
                private System.Windows.Forms.Button button1;
                private System.Windows.Forms.Button button2;
                private System.Windows.Forms.ListBox listBox1;
                private System.Windows.Forms.Label label1;
                private System.Windows.Forms.Label label2;
                private System.Windows.Forms.TextBox textBox1;
                private System.Windows.Forms.CheckBox checkBox1;
                private System.Windows.Forms.Label label3;
                private System.Windows.Forms.Label label4;
                private System.Windows.Forms.Label label5;

                protected override void Dispose( bool disposing ) {
                        if ( disposing && (components != null) ) {
                                components.Dispose();
                        }
                        base.Dispose( disposing );
                }

                private void InitializeComponent() {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FrmSelectTrack ) );
                        this.button1 = new System.Windows.Forms.Button();
                        this.button2 = new System.Windows.Forms.Button();
                        this.listBox1 = new System.Windows.Forms.ListBox();
                        this.label1 = new System.Windows.Forms.Label();
                        this.label2 = new System.Windows.Forms.Label();
                        this.textBox1 = new System.Windows.Forms.TextBox();
                        this.checkBox1 = new System.Windows.Forms.CheckBox();
                        this.label3 = new System.Windows.Forms.Label();
                        this.label4 = new System.Windows.Forms.Label();
                        this.label5 = new System.Windows.Forms.Label();
                        this.SuspendLayout();
                        // 
                        // button1
                        // 
                        this.button1.Location = new System.Drawing.Point( 13, 190 );
                        this.button1.Name = "button1";
                        this.button1.Size = new System.Drawing.Size( 75, 23 );
                        this.button1.TabIndex = 0;
                        this.button1.Text = "VSQで保存";
                        this.button1.UseVisualStyleBackColor = true;
                        this.button1.Click += new System.EventHandler( this.button1_Click );
                        // 
                        // button2
                        // 
                        this.button2.Location = new System.Drawing.Point( 94, 190 );
                        this.button2.Name = "button2";
                        this.button2.Size = new System.Drawing.Size( 75, 23 );
                        this.button2.TabIndex = 1;
                        this.button2.Text = "キャンセル";
                        this.button2.UseVisualStyleBackColor = true;
                        this.button2.Click += new System.EventHandler( this.button2_Click );
                        // 
                        // listBox1
                        // 
                        this.listBox1.FormattingEnabled = true;
                        this.listBox1.ItemHeight = 12;
                        this.listBox1.Location = new System.Drawing.Point( 13, 13 );
                        this.listBox1.Name = "listBox1";
                        this.listBox1.Size = new System.Drawing.Size( 156, 172 );
                        this.listBox1.TabIndex = 2;
                        // 
                        // label1
                        // 
                        this.label1.AutoSize = true;
                        this.label1.Location = new System.Drawing.Point( 416, 13 );
                        this.label1.Name = "label1";
                        this.label1.Size = new System.Drawing.Size( 51, 12 );
                        this.label1.TabIndex = 3;
                        this.label1.Text = "音符の数";
                        // 
                        // label2
                        // 
                        this.label2.AutoSize = true;
                        this.label2.Location = new System.Drawing.Point( 473, 13 );
                        this.label2.Name = "label2";
                        this.label2.Size = new System.Drawing.Size( 35, 12 );
                        this.label2.TabIndex = 4;
                        this.label2.Text = "label2";
                        // 
                        // textBox1
                        // 
                        this.textBox1.Location = new System.Drawing.Point( 180, 28 );
                        this.textBox1.Multiline = true;
                        this.textBox1.Name = "textBox1";
                        this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                        this.textBox1.Size = new System.Drawing.Size( 357, 157 );
                        this.textBox1.TabIndex = 5;
                        // 
                        // checkBox1
                        // 
                        this.checkBox1.AutoSize = true;
                        this.checkBox1.Location = new System.Drawing.Point( 394, 194 );
                        this.checkBox1.Name = "checkBox1";
                        this.checkBox1.Size = new System.Drawing.Size( 82, 16 );
                        this.checkBox1.TabIndex = 6;
                        this.checkBox1.Text = "歌詞の入力";
                        this.checkBox1.UseVisualStyleBackColor = true;
                        this.checkBox1.CheckedChanged += new System.EventHandler( this.checkBox1_CheckedChanged );
                        // 
                        // label3
                        // 
                        this.label3.AutoSize = true;
                        this.label3.Location = new System.Drawing.Point( 178, 13 );
                        this.label3.Name = "label3";
                        this.label3.Size = new System.Drawing.Size( 75, 12 );
                        this.label3.TabIndex = 7;
                        this.label3.Text = "歌詞の文字数";
                        // 
                        // label4
                        // 
                        this.label4.AutoSize = true;
                        this.label4.Location = new System.Drawing.Point( 259, 13 );
                        this.label4.Name = "label4";
                        this.label4.Size = new System.Drawing.Size( 35, 12 );
                        this.label4.TabIndex = 8;
                        this.label4.Text = "label4";
                        // 
                        // label5
                        // 
                        this.label5.AutoSize = true;
                        this.label5.Font = new System.Drawing.Font( "MS UI Gothic", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(128)) );
                        this.label5.ForeColor = System.Drawing.Color.Red;
                        this.label5.Location = new System.Drawing.Point( 482, 195 );
                        this.label5.Name = "label5";
                        this.label5.Size = new System.Drawing.Size( 55, 12 );
                        this.label5.TabIndex = 9;
                        this.label5.Text = "Advanced";
                        this.label5.Click += new System.EventHandler( this.label5_Click );
                        // 
                        // FrmSelectTrack
                        // 
                        this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                        this.ClientSize = new System.Drawing.Size( 549, 225 );
                        this.Controls.Add( this.label5 );
                        this.Controls.Add( this.label4 );
                        this.Controls.Add( this.label3 );
                        this.Controls.Add( this.checkBox1 );
                        this.Controls.Add( this.textBox1 );
                        this.Controls.Add( this.label2 );
                        this.Controls.Add( this.label1 );
                        this.Controls.Add( this.listBox1 );
                        this.Controls.Add( this.button2 );
                        this.Controls.Add( this.button1 );
                        this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
                        this.MaximizeBox = false;
                        this.MaximumSize = new System.Drawing.Size( 557, 252 );
                        this.MinimizeBox = false;
                        this.MinimumSize = new System.Drawing.Size( 557, 252 );
                        this.Name = "FrmSelectTrack";
                        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
                        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                        this.Text = "VSQ - Trackの選択";
                        this.ResumeLayout( false );
                        this.PerformLayout();
                }

        }
}
