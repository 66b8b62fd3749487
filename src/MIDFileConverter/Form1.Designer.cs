using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace MIDFileConverter
{
    partial class Form1
    {

        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem cmFile;
        private ToolStripMenuItem cmMidRead;
        private ToolStripMenuItem cmExit;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem cmSaveVsq;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem cmAbout;
        private ToolStripMenuItem cmAboutM2V;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cmEdit;
        private ToolStripMenuItem cmLyricsEdit;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナによって生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.cmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMidRead = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSaveVsq = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmLyricsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.cmAboutM2V = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox1.Location = new System.Drawing.Point(0, 24);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(535, 275);
            this.textBox1.TabIndex = 2;
            this.textBox1.WordWrap = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmFile,
            this.cmEdit,
            this.cmAbout});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(535, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // cmFile
            // 
            this.cmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmMidRead,
            this.cmSaveVsq,
            this.toolStripSeparator1,
            this.cmExit});
            this.cmFile.Name = "cmFile";
            this.cmFile.Size = new System.Drawing.Size(70, 20);
            this.cmFile.Text = "ファイル (&F)";
            // 
            // cmMidRead
            // 
            this.cmMidRead.Name = "cmMidRead";
            this.cmMidRead.Size = new System.Drawing.Size(221, 22);
            this.cmMidRead.Text = "MIDファイルを開く [Ctrl] + [O]";
            this.cmMidRead.Click += new System.EventHandler(this.cmMidRead_Click);
            // 
            // cmSaveVsq
            // 
            this.cmSaveVsq.Name = "cmSaveVsq";
            this.cmSaveVsq.Size = new System.Drawing.Size(221, 22);
            this.cmSaveVsq.Text = "VSQファイルで保存 [Ctrl] + [S]";
            this.cmSaveVsq.Click += new System.EventHandler(this.cmSaveVsq_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            // 
            // cmExit
            // 
            this.cmExit.Name = "cmExit";
            this.cmExit.Size = new System.Drawing.Size(221, 22);
            this.cmExit.Text = "終了 (&X)";
            this.cmExit.Click += new System.EventHandler(this.cmExit_Click);
            // 
            // cmEdit
            // 
            this.cmEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmLyricsEdit});
            this.cmEdit.Name = "cmEdit";
            this.cmEdit.Size = new System.Drawing.Size(60, 20);
            this.cmEdit.Text = "編集 (&E)";
            // 
            // cmLyricsEdit
            // 
            this.cmLyricsEdit.Name = "cmLyricsEdit";
            this.cmLyricsEdit.Size = new System.Drawing.Size(184, 22);
            this.cmLyricsEdit.Text = "歌詞エディタ [Ctrl] + [I]";
            this.cmLyricsEdit.Click += new System.EventHandler(this.cmLyricsEdit_Click);
            // 
            // cmAbout
            // 
            this.cmAbout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmAboutM2V});
            this.cmAbout.Name = "cmAbout";
            this.cmAbout.Size = new System.Drawing.Size(67, 20);
            this.cmAbout.Text = "About (&A)";
            // 
            // cmAboutM2V
            // 
            this.cmAboutM2V.Name = "cmAboutM2V";
            this.cmAboutM2V.Size = new System.Drawing.Size(155, 22);
            this.cmAboutM2V.Text = "Mid2Vsq について";
            this.cmAboutM2V.Click += new System.EventHandler(this.cmAboutM2V_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 299);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "MID2VSQ";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
