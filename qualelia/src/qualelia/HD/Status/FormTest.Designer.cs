using System;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
    partial class FormTest
    {
        /// <summary>
        /// Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNote = new System.Windows.Forms.Button();
            this.btStop = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.ctrlEvent = new qualelia.HD.Status.CtrlEvent();
            this.ctrlServer = new qualelia.HD.Status.CtrlServer();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnNote);
            this.panel1.Controls.Add(this.btStop);
            this.panel1.Controls.Add(this.btStart);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 618);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 61);
            this.panel1.TabIndex = 2;
            // 
            // btnNote
            // 
            this.btnNote.Location = new System.Drawing.Point(389, 15);
            this.btnNote.Name = "btnNote";
            this.btnNote.Size = new System.Drawing.Size(240, 23);
            this.btnNote.TabIndex = 4;
            this.btnNote.Text = "Open note config";
            this.btnNote.UseVisualStyleBackColor = true;
            this.btnNote.Click += new System.EventHandler(this.btnNote_Click);
            // 
            // btStop
            // 
            this.btStop.Location = new System.Drawing.Point(255, 15);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(75, 23);
            this.btStop.TabIndex = 3;
            this.btStop.Text = "Stop";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(174, 15);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(75, 23);
            this.btStart.TabIndex = 2;
            this.btStart.Text = "Start writing";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.OnStartWrite);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(93, 15);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Save config";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 15);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Load config";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // Timer
            // 
            this.Timer.Interval = 1000;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // ctrlEvent
            // 
            this.ctrlEvent.StoreName = "";
            this.ctrlEvent.StoreDescription = "";
            this.ctrlEvent.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlEvent.Location = new System.Drawing.Point(0, 151);
            this.ctrlEvent.Name = "ctrlEvent";
            this.ctrlEvent.Size = new System.Drawing.Size(800, 467);
            this.ctrlEvent.TabIndex = 1;
            // 
            // ctrlServer
            // 
            this.ctrlServer.AllowServerChange = true;
            this.ctrlServer.AllowStoreChange = true;
            this.ctrlServer.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlServer.Location = new System.Drawing.Point(0, 0);
            this.ctrlServer.Name = "ctrlServer";
            this.ctrlServer.Size = new System.Drawing.Size(800, 151);
            this.ctrlServer.TabIndex = 0;
            // 
            // FormTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 679);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctrlEvent);
            this.Controls.Add(this.ctrlServer);
            this.Name = "FormTest";
            this.Text = "FormTest";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CtrlServer ctrlServer;
        private CtrlEvent ctrlEvent;
        private Panel panel1;
        private Button button1;
        private Button button2;
        private Button btStop;
        private Button btStart;
        private Timer Timer;
        private Button btnNote;
    }
}
