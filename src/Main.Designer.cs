namespace XMMExporter
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.btnExportEmmDatabase = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnSelectEmmDatabase = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtEmmDatabase = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectOutputDestination = new System.Windows.Forms.Button();
            this.txtXmlExportLocation = new System.Windows.Forms.TextBox();
            this.lblExportMoviesStatus = new System.Windows.Forms.Label();
            this.prbExportMovies = new System.Windows.Forms.ProgressBar();
            this.rdbXMMCompliant = new System.Windows.Forms.RadioButton();
            this.rdbAMCCompliant = new System.Windows.Forms.RadioButton();
            this.chbExportMovies = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSelectMpTvSeriesDatabase = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMpTvSeriesDatabasePath = new System.Windows.Forms.TextBox();
            this.lblExportSeriesStatus = new System.Windows.Forms.Label();
            this.prbExportSeries = new System.Windows.Forms.ProgressBar();
            this.chbExportSeries = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.bgwMovies = new System.ComponentModel.BackgroundWorker();
            this.bgwSeries = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExportEmmDatabase
            // 
            this.btnExportEmmDatabase.Location = new System.Drawing.Point(467, 617);
            this.btnExportEmmDatabase.Name = "btnExportEmmDatabase";
            this.btnExportEmmDatabase.Size = new System.Drawing.Size(75, 23);
            this.btnExportEmmDatabase.TabIndex = 0;
            this.btnExportEmmDatabase.Text = "Export";
            this.btnExportEmmDatabase.UseVisualStyleBackColor = true;
            this.btnExportEmmDatabase.Click += new System.EventHandler(this.btnExportEmmDatabase_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(527, 599);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnSelectEmmDatabase);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.txtEmmDatabase);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(6, 19);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(515, 133);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "General";
            // 
            // btnSelectEmmDatabase
            // 
            this.btnSelectEmmDatabase.Location = new System.Drawing.Point(485, 97);
            this.btnSelectEmmDatabase.Name = "btnSelectEmmDatabase";
            this.btnSelectEmmDatabase.Size = new System.Drawing.Size(24, 23);
            this.btnSelectEmmDatabase.TabIndex = 7;
            this.btnSelectEmmDatabase.Text = "...";
            this.btnSelectEmmDatabase.UseVisualStyleBackColor = true;
            this.btnSelectEmmDatabase.Click += new System.EventHandler(this.btnSelectEmmDatabase_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "XMM Database";
            // 
            // txtEmmDatabase
            // 
            this.txtEmmDatabase.Location = new System.Drawing.Point(107, 99);
            this.txtEmmDatabase.Name = "txtEmmDatabase";
            this.txtEmmDatabase.Size = new System.Drawing.Size(372, 20);
            this.txtEmmDatabase.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(3, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(509, 71);
            this.label6.TabIndex = 0;
            this.label6.Text = resources.GetString("label6.Text");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.btnSelectOutputDestination);
            this.groupBox3.Controls.Add(this.txtXmlExportLocation);
            this.groupBox3.Controls.Add(this.lblExportMoviesStatus);
            this.groupBox3.Controls.Add(this.prbExportMovies);
            this.groupBox3.Controls.Add(this.rdbXMMCompliant);
            this.groupBox3.Controls.Add(this.rdbAMCCompliant);
            this.groupBox3.Controls.Add(this.chbExportMovies);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(6, 158);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(515, 236);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Movies";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Output Destination";
            // 
            // btnSelectOutputDestination
            // 
            this.btnSelectOutputDestination.Location = new System.Drawing.Point(485, 168);
            this.btnSelectOutputDestination.Name = "btnSelectOutputDestination";
            this.btnSelectOutputDestination.Size = new System.Drawing.Size(24, 23);
            this.btnSelectOutputDestination.TabIndex = 21;
            this.btnSelectOutputDestination.Text = "...";
            this.btnSelectOutputDestination.UseVisualStyleBackColor = true;
            this.btnSelectOutputDestination.Click += new System.EventHandler(this.btnSelectOutputDestination_Click);
            // 
            // txtXmlExportLocation
            // 
            this.txtXmlExportLocation.Location = new System.Drawing.Point(152, 170);
            this.txtXmlExportLocation.Name = "txtXmlExportLocation";
            this.txtXmlExportLocation.Size = new System.Drawing.Size(327, 20);
            this.txtXmlExportLocation.TabIndex = 20;
            // 
            // lblExportMoviesStatus
            // 
            this.lblExportMoviesStatus.AutoSize = true;
            this.lblExportMoviesStatus.Location = new System.Drawing.Point(123, 214);
            this.lblExportMoviesStatus.Name = "lblExportMoviesStatus";
            this.lblExportMoviesStatus.Size = new System.Drawing.Size(0, 13);
            this.lblExportMoviesStatus.TabIndex = 18;
            this.lblExportMoviesStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // prbExportMovies
            // 
            this.prbExportMovies.Location = new System.Drawing.Point(259, 207);
            this.prbExportMovies.Name = "prbExportMovies";
            this.prbExportMovies.Size = new System.Drawing.Size(253, 23);
            this.prbExportMovies.TabIndex = 17;
            // 
            // rdbXMMCompliant
            // 
            this.rdbXMMCompliant.AutoSize = true;
            this.rdbXMMCompliant.Location = new System.Drawing.Point(29, 147);
            this.rdbXMMCompliant.Name = "rdbXMMCompliant";
            this.rdbXMMCompliant.Size = new System.Drawing.Size(215, 17);
            this.rdbXMMCompliant.TabIndex = 12;
            this.rdbXMMCompliant.Text = "eXtreme Movie Manager Compliant XML";
            this.rdbXMMCompliant.UseVisualStyleBackColor = true;
            this.rdbXMMCompliant.CheckedChanged += new System.EventHandler(this.rdbXMMCompliant_CheckedChanged);
            // 
            // rdbAMCCompliant
            // 
            this.rdbAMCCompliant.AutoSize = true;
            this.rdbAMCCompliant.Checked = true;
            this.rdbAMCCompliant.Location = new System.Drawing.Point(29, 128);
            this.rdbAMCCompliant.Name = "rdbAMCCompliant";
            this.rdbAMCCompliant.Size = new System.Drawing.Size(186, 17);
            this.rdbAMCCompliant.TabIndex = 11;
            this.rdbAMCCompliant.TabStop = true;
            this.rdbAMCCompliant.Text = "Ant Movie Catalog Compliant XML";
            this.rdbAMCCompliant.UseVisualStyleBackColor = true;
            this.rdbAMCCompliant.CheckedChanged += new System.EventHandler(this.rdbAMCCompliant_CheckedChanged);
            // 
            // chbExportMovies
            // 
            this.chbExportMovies.AutoSize = true;
            this.chbExportMovies.Location = new System.Drawing.Point(6, 105);
            this.chbExportMovies.Name = "chbExportMovies";
            this.chbExportMovies.Size = new System.Drawing.Size(93, 17);
            this.chbExportMovies.TabIndex = 1;
            this.chbExportMovies.Text = "Export Movies";
            this.chbExportMovies.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(509, 71);
            this.label4.TabIndex = 0;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSelectMpTvSeriesDatabase);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtMpTvSeriesDatabasePath);
            this.groupBox2.Controls.Add(this.lblExportSeriesStatus);
            this.groupBox2.Controls.Add(this.prbExportSeries);
            this.groupBox2.Controls.Add(this.chbExportSeries);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(6, 400);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(515, 191);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Series";
            // 
            // btnSelectMpTvSeriesDatabase
            // 
            this.btnSelectMpTvSeriesDatabase.Location = new System.Drawing.Point(485, 123);
            this.btnSelectMpTvSeriesDatabase.Name = "btnSelectMpTvSeriesDatabase";
            this.btnSelectMpTvSeriesDatabase.Size = new System.Drawing.Size(24, 23);
            this.btnSelectMpTvSeriesDatabase.TabIndex = 19;
            this.btnSelectMpTvSeriesDatabase.Text = "...";
            this.btnSelectMpTvSeriesDatabase.UseVisualStyleBackColor = true;
            this.btnSelectMpTvSeriesDatabase.Click += new System.EventHandler(this.btnSelectMpTvSeriesDatabase_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "MP Tv Series Database";
            // 
            // txtMpTvSeriesDatabasePath
            // 
            this.txtMpTvSeriesDatabasePath.Location = new System.Drawing.Point(152, 125);
            this.txtMpTvSeriesDatabasePath.Name = "txtMpTvSeriesDatabasePath";
            this.txtMpTvSeriesDatabasePath.Size = new System.Drawing.Size(327, 20);
            this.txtMpTvSeriesDatabasePath.TabIndex = 18;
            // 
            // lblExportSeriesStatus
            // 
            this.lblExportSeriesStatus.AutoSize = true;
            this.lblExportSeriesStatus.Location = new System.Drawing.Point(123, 166);
            this.lblExportSeriesStatus.Name = "lblExportSeriesStatus";
            this.lblExportSeriesStatus.Size = new System.Drawing.Size(0, 13);
            this.lblExportSeriesStatus.TabIndex = 16;
            this.lblExportSeriesStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // prbExportSeries
            // 
            this.prbExportSeries.Location = new System.Drawing.Point(259, 159);
            this.prbExportSeries.Name = "prbExportSeries";
            this.prbExportSeries.Size = new System.Drawing.Size(253, 23);
            this.prbExportSeries.TabIndex = 11;
            // 
            // chbExportSeries
            // 
            this.chbExportSeries.AutoSize = true;
            this.chbExportSeries.Location = new System.Drawing.Point(6, 100);
            this.chbExportSeries.Name = "chbExportSeries";
            this.chbExportSeries.Size = new System.Drawing.Size(88, 17);
            this.chbExportSeries.TabIndex = 1;
            this.chbExportSeries.Text = "Export Series";
            this.chbExportSeries.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Location = new System.Drawing.Point(3, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(509, 71);
            this.label5.TabIndex = 0;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // bgwMovies
            // 
            this.bgwMovies.WorkerReportsProgress = true;
            this.bgwMovies.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwMovies_DoWork);
            this.bgwMovies.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwMovies_RunWorkerCompleted);
            this.bgwMovies.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwMovies_ProgressChanged);
            // 
            // bgwSeries
            // 
            this.bgwSeries.WorkerReportsProgress = true;
            this.bgwSeries.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSeries_DoWork);
            this.bgwSeries.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSeries_RunWorkerCompleted);
            this.bgwSeries.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSeries_ProgressChanged);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 648);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnExportEmmDatabase);
            this.Name = "Main";
            this.Text = "eXtreme Movie Manager XML Exporter";
            this.Load += new System.EventHandler(this.Main_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnExportEmmDatabase;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chbExportSeries;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rdbXMMCompliant;
        private System.Windows.Forms.RadioButton rdbAMCCompliant;
        private System.Windows.Forms.CheckBox chbExportMovies;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSelectEmmDatabase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtEmmDatabase;
        private System.ComponentModel.BackgroundWorker bgwMovies;
        private System.Windows.Forms.Label lblExportMoviesStatus;
        private System.Windows.Forms.ProgressBar prbExportMovies;
        private System.Windows.Forms.Label lblExportSeriesStatus;
        private System.Windows.Forms.ProgressBar prbExportSeries;
        private System.ComponentModel.BackgroundWorker bgwSeries;
        private System.Windows.Forms.Button btnSelectMpTvSeriesDatabase;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMpTvSeriesDatabasePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSelectOutputDestination;
        private System.Windows.Forms.TextBox txtXmlExportLocation;
    }
}
