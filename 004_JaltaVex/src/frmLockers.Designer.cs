namespace JaltaVex
{
    partial class frmLockers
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

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLockers));
            this.tlpBoxes = new System.Windows.Forms.TableLayoutPanel();
            this.btnBox23 = new System.Windows.Forms.Button();
            this.btnBox24 = new System.Windows.Forms.Button();
            this.btnBox20 = new System.Windows.Forms.Button();
            this.btnBox19 = new System.Windows.Forms.Button();
            this.btnBox18 = new System.Windows.Forms.Button();
            this.btnBox17 = new System.Windows.Forms.Button();
            this.btnBox16 = new System.Windows.Forms.Button();
            this.btnBox15 = new System.Windows.Forms.Button();
            this.btnBox14 = new System.Windows.Forms.Button();
            this.btnBox13 = new System.Windows.Forms.Button();
            this.btnBox12 = new System.Windows.Forms.Button();
            this.btnBox11 = new System.Windows.Forms.Button();
            this.btnBox10 = new System.Windows.Forms.Button();
            this.btnBox09 = new System.Windows.Forms.Button();
            this.btnBox08 = new System.Windows.Forms.Button();
            this.btnBox07 = new System.Windows.Forms.Button();
            this.btnBox06 = new System.Windows.Forms.Button();
            this.btnBox05 = new System.Windows.Forms.Button();
            this.btnBox04 = new System.Windows.Forms.Button();
            this.btnBox03 = new System.Windows.Forms.Button();
            this.btnBox02 = new System.Windows.Forms.Button();
            this.btnBox01 = new System.Windows.Forms.Button();
            this.btnBox21 = new System.Windows.Forms.Button();
            this.btnBox22 = new System.Windows.Forms.Button();
            this.btnCerrar = new System.Windows.Forms.Button();
            this.tlpBoxes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBoxes
            // 
            this.tlpBoxes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpBoxes.ColumnCount = 2;
            this.tlpBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBoxes.Controls.Add(this.btnBox23, 0, 11);
            this.tlpBoxes.Controls.Add(this.btnBox24, 1, 11);
            this.tlpBoxes.Controls.Add(this.btnBox20, 1, 9);
            this.tlpBoxes.Controls.Add(this.btnBox19, 0, 9);
            this.tlpBoxes.Controls.Add(this.btnBox18, 1, 8);
            this.tlpBoxes.Controls.Add(this.btnBox17, 0, 8);
            this.tlpBoxes.Controls.Add(this.btnBox16, 1, 7);
            this.tlpBoxes.Controls.Add(this.btnBox15, 0, 7);
            this.tlpBoxes.Controls.Add(this.btnBox14, 1, 6);
            this.tlpBoxes.Controls.Add(this.btnBox13, 0, 6);
            this.tlpBoxes.Controls.Add(this.btnBox12, 1, 5);
            this.tlpBoxes.Controls.Add(this.btnBox11, 0, 5);
            this.tlpBoxes.Controls.Add(this.btnBox10, 1, 4);
            this.tlpBoxes.Controls.Add(this.btnBox09, 0, 4);
            this.tlpBoxes.Controls.Add(this.btnBox08, 1, 3);
            this.tlpBoxes.Controls.Add(this.btnBox07, 0, 3);
            this.tlpBoxes.Controls.Add(this.btnBox06, 1, 2);
            this.tlpBoxes.Controls.Add(this.btnBox05, 0, 2);
            this.tlpBoxes.Controls.Add(this.btnBox04, 1, 1);
            this.tlpBoxes.Controls.Add(this.btnBox03, 0, 1);
            this.tlpBoxes.Controls.Add(this.btnBox02, 1, 0);
            this.tlpBoxes.Controls.Add(this.btnBox01, 0, 0);
            this.tlpBoxes.Controls.Add(this.btnBox21, 0, 10);
            this.tlpBoxes.Controls.Add(this.btnBox22, 1, 10);
            this.tlpBoxes.Location = new System.Drawing.Point(12, 32);
            this.tlpBoxes.Name = "tlpBoxes";
            this.tlpBoxes.RowCount = 12;
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.333332F));
            this.tlpBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBoxes.Size = new System.Drawing.Size(660, 556);
            this.tlpBoxes.TabIndex = 1;
            // 
            // btnBox23
            // 
            this.btnBox23.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox23.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox23.Location = new System.Drawing.Point(3, 509);
            this.btnBox23.Name = "btnBox23";
            this.btnBox23.Size = new System.Drawing.Size(324, 44);
            this.btnBox23.TabIndex = 25;
            this.btnBox23.Text = "Box 23";
            this.btnBox23.UseVisualStyleBackColor = true;
            this.btnBox23.Click += new System.EventHandler(this.btnBox23_Click);
            // 
            // btnBox24
            // 
            this.btnBox24.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox24.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox24.Location = new System.Drawing.Point(333, 509);
            this.btnBox24.Name = "btnBox24";
            this.btnBox24.Size = new System.Drawing.Size(324, 44);
            this.btnBox24.TabIndex = 24;
            this.btnBox24.Text = "Box 24";
            this.btnBox24.UseVisualStyleBackColor = true;
            this.btnBox24.Click += new System.EventHandler(this.btnBox24_Click);
            // 
            // btnBox20
            // 
            this.btnBox20.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox20.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox20.Location = new System.Drawing.Point(333, 417);
            this.btnBox20.Name = "btnBox20";
            this.btnBox20.Size = new System.Drawing.Size(324, 40);
            this.btnBox20.TabIndex = 21;
            this.btnBox20.Text = "Box 20";
            this.btnBox20.UseVisualStyleBackColor = true;
            this.btnBox20.Click += new System.EventHandler(this.btnBox20_Click);
            // 
            // btnBox19
            // 
            this.btnBox19.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox19.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox19.Location = new System.Drawing.Point(3, 417);
            this.btnBox19.Name = "btnBox19";
            this.btnBox19.Size = new System.Drawing.Size(324, 40);
            this.btnBox19.TabIndex = 20;
            this.btnBox19.Text = "Box 19";
            this.btnBox19.UseVisualStyleBackColor = true;
            this.btnBox19.Click += new System.EventHandler(this.btnBox19_Click);
            // 
            // btnBox18
            // 
            this.btnBox18.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox18.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox18.Location = new System.Drawing.Point(333, 371);
            this.btnBox18.Name = "btnBox18";
            this.btnBox18.Size = new System.Drawing.Size(324, 40);
            this.btnBox18.TabIndex = 19;
            this.btnBox18.Text = "Box 18";
            this.btnBox18.UseVisualStyleBackColor = true;
            this.btnBox18.Click += new System.EventHandler(this.btnBox18_Click);
            // 
            // btnBox17
            // 
            this.btnBox17.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox17.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox17.Location = new System.Drawing.Point(3, 371);
            this.btnBox17.Name = "btnBox17";
            this.btnBox17.Size = new System.Drawing.Size(324, 40);
            this.btnBox17.TabIndex = 18;
            this.btnBox17.Text = "Box 17";
            this.btnBox17.UseVisualStyleBackColor = true;
            this.btnBox17.Click += new System.EventHandler(this.btnBox17_Click);
            // 
            // btnBox16
            // 
            this.btnBox16.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox16.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox16.Location = new System.Drawing.Point(333, 325);
            this.btnBox16.Name = "btnBox16";
            this.btnBox16.Size = new System.Drawing.Size(324, 40);
            this.btnBox16.TabIndex = 17;
            this.btnBox16.Text = "Box 16";
            this.btnBox16.UseVisualStyleBackColor = true;
            this.btnBox16.Click += new System.EventHandler(this.btnBox16_Click);
            // 
            // btnBox15
            // 
            this.btnBox15.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox15.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox15.Location = new System.Drawing.Point(3, 325);
            this.btnBox15.Name = "btnBox15";
            this.btnBox15.Size = new System.Drawing.Size(324, 40);
            this.btnBox15.TabIndex = 16;
            this.btnBox15.Text = "Box 15";
            this.btnBox15.UseVisualStyleBackColor = true;
            this.btnBox15.Click += new System.EventHandler(this.btnBox15_Click);
            // 
            // btnBox14
            // 
            this.btnBox14.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox14.Location = new System.Drawing.Point(333, 279);
            this.btnBox14.Name = "btnBox14";
            this.btnBox14.Size = new System.Drawing.Size(324, 40);
            this.btnBox14.TabIndex = 15;
            this.btnBox14.Text = "Box 14";
            this.btnBox14.UseVisualStyleBackColor = true;
            this.btnBox14.Click += new System.EventHandler(this.btnBox14_Click);
            // 
            // btnBox13
            // 
            this.btnBox13.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox13.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox13.Location = new System.Drawing.Point(3, 279);
            this.btnBox13.Name = "btnBox13";
            this.btnBox13.Size = new System.Drawing.Size(324, 40);
            this.btnBox13.TabIndex = 14;
            this.btnBox13.Text = "Box 13";
            this.btnBox13.UseVisualStyleBackColor = true;
            this.btnBox13.Click += new System.EventHandler(this.btnBox13_Click);
            // 
            // btnBox12
            // 
            this.btnBox12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox12.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox12.Location = new System.Drawing.Point(333, 233);
            this.btnBox12.Name = "btnBox12";
            this.btnBox12.Size = new System.Drawing.Size(324, 40);
            this.btnBox12.TabIndex = 13;
            this.btnBox12.Text = "Box 12";
            this.btnBox12.UseVisualStyleBackColor = true;
            this.btnBox12.Click += new System.EventHandler(this.btnBox12_Click);
            // 
            // btnBox11
            // 
            this.btnBox11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox11.Location = new System.Drawing.Point(3, 233);
            this.btnBox11.Name = "btnBox11";
            this.btnBox11.Size = new System.Drawing.Size(324, 40);
            this.btnBox11.TabIndex = 12;
            this.btnBox11.Text = "Box 11";
            this.btnBox11.UseVisualStyleBackColor = true;
            this.btnBox11.Click += new System.EventHandler(this.btnBox11_Click);
            // 
            // btnBox10
            // 
            this.btnBox10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox10.Location = new System.Drawing.Point(333, 187);
            this.btnBox10.Name = "btnBox10";
            this.btnBox10.Size = new System.Drawing.Size(324, 40);
            this.btnBox10.TabIndex = 11;
            this.btnBox10.Text = "Box 10";
            this.btnBox10.UseVisualStyleBackColor = true;
            this.btnBox10.Click += new System.EventHandler(this.btnBox10_Click);
            // 
            // btnBox09
            // 
            this.btnBox09.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox09.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox09.Location = new System.Drawing.Point(3, 187);
            this.btnBox09.Name = "btnBox09";
            this.btnBox09.Size = new System.Drawing.Size(324, 40);
            this.btnBox09.TabIndex = 10;
            this.btnBox09.Text = "Box 09";
            this.btnBox09.UseVisualStyleBackColor = true;
            this.btnBox09.Click += new System.EventHandler(this.btnBox09_Click);
            // 
            // btnBox08
            // 
            this.btnBox08.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox08.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox08.Location = new System.Drawing.Point(333, 141);
            this.btnBox08.Name = "btnBox08";
            this.btnBox08.Size = new System.Drawing.Size(324, 40);
            this.btnBox08.TabIndex = 9;
            this.btnBox08.Text = "Box 08";
            this.btnBox08.UseVisualStyleBackColor = true;
            this.btnBox08.Click += new System.EventHandler(this.btnBox08_Click);
            // 
            // btnBox07
            // 
            this.btnBox07.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox07.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox07.Location = new System.Drawing.Point(3, 141);
            this.btnBox07.Name = "btnBox07";
            this.btnBox07.Size = new System.Drawing.Size(324, 40);
            this.btnBox07.TabIndex = 8;
            this.btnBox07.Text = "Box 07";
            this.btnBox07.UseVisualStyleBackColor = true;
            this.btnBox07.Click += new System.EventHandler(this.btnBox07_Click);
            // 
            // btnBox06
            // 
            this.btnBox06.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox06.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox06.Location = new System.Drawing.Point(333, 95);
            this.btnBox06.Name = "btnBox06";
            this.btnBox06.Size = new System.Drawing.Size(324, 40);
            this.btnBox06.TabIndex = 7;
            this.btnBox06.Text = "Box 06";
            this.btnBox06.UseVisualStyleBackColor = true;
            this.btnBox06.Click += new System.EventHandler(this.btnBox06_Click);
            // 
            // btnBox05
            // 
            this.btnBox05.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox05.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox05.Location = new System.Drawing.Point(3, 95);
            this.btnBox05.Name = "btnBox05";
            this.btnBox05.Size = new System.Drawing.Size(324, 40);
            this.btnBox05.TabIndex = 6;
            this.btnBox05.Text = "Box 05";
            this.btnBox05.UseVisualStyleBackColor = true;
            this.btnBox05.Click += new System.EventHandler(this.btnBox05_Click);
            // 
            // btnBox04
            // 
            this.btnBox04.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox04.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox04.Location = new System.Drawing.Point(333, 49);
            this.btnBox04.Name = "btnBox04";
            this.btnBox04.Size = new System.Drawing.Size(324, 40);
            this.btnBox04.TabIndex = 5;
            this.btnBox04.Text = "Box 04";
            this.btnBox04.UseVisualStyleBackColor = true;
            this.btnBox04.Click += new System.EventHandler(this.btnBox04_Click);
            // 
            // btnBox03
            // 
            this.btnBox03.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox03.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox03.Location = new System.Drawing.Point(3, 49);
            this.btnBox03.Name = "btnBox03";
            this.btnBox03.Size = new System.Drawing.Size(324, 40);
            this.btnBox03.TabIndex = 4;
            this.btnBox03.Text = "Box 03";
            this.btnBox03.UseVisualStyleBackColor = true;
            this.btnBox03.Click += new System.EventHandler(this.btnBox03_Click);
            // 
            // btnBox02
            // 
            this.btnBox02.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox02.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox02.Location = new System.Drawing.Point(333, 3);
            this.btnBox02.Name = "btnBox02";
            this.btnBox02.Size = new System.Drawing.Size(324, 40);
            this.btnBox02.TabIndex = 3;
            this.btnBox02.Text = "Box 02";
            this.btnBox02.UseVisualStyleBackColor = true;
            this.btnBox02.Click += new System.EventHandler(this.btnBox02_Click);
            // 
            // btnBox01
            // 
            this.btnBox01.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox01.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBox01.Location = new System.Drawing.Point(3, 3);
            this.btnBox01.Name = "btnBox01";
            this.btnBox01.Size = new System.Drawing.Size(324, 40);
            this.btnBox01.TabIndex = 2;
            this.btnBox01.Text = "Box 01";
            this.btnBox01.UseVisualStyleBackColor = true;
            this.btnBox01.Click += new System.EventHandler(this.btnBox01_Click);
            // 
            // btnBox21
            // 
            this.btnBox21.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox21.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox21.Location = new System.Drawing.Point(3, 463);
            this.btnBox21.Name = "btnBox21";
            this.btnBox21.Size = new System.Drawing.Size(324, 40);
            this.btnBox21.TabIndex = 23;
            this.btnBox21.Text = "Box 21";
            this.btnBox21.UseVisualStyleBackColor = true;
            this.btnBox21.Click += new System.EventHandler(this.btnBox21_Click);
            // 
            // btnBox22
            // 
            this.btnBox22.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBox22.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnBox22.Location = new System.Drawing.Point(333, 463);
            this.btnBox22.Name = "btnBox22";
            this.btnBox22.Size = new System.Drawing.Size(324, 40);
            this.btnBox22.TabIndex = 22;
            this.btnBox22.Text = "Box 22";
            this.btnBox22.UseVisualStyleBackColor = true;
            this.btnBox22.Click += new System.EventHandler(this.btnBox22_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCerrar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.btnCerrar.Image = global::JaltaVex.Properties.Resources.icono_cancelar;
            this.btnCerrar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCerrar.Location = new System.Drawing.Point(544, 611);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(128, 38);
            this.btnCerrar.TabIndex = 0;
            this.btnCerrar.Text = "&Cerrar";
            this.btnCerrar.UseVisualStyleBackColor = true;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // frmLockers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 661);
            this.ControlBox = false;
            this.Controls.Add(this.tlpBoxes);
            this.Controls.Add(this.btnCerrar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLockers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JaltaVex";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmLockers_Load);
            this.tlpBoxes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCerrar;
        private System.Windows.Forms.TableLayoutPanel tlpBoxes;
        private System.Windows.Forms.Button btnBox20;
        private System.Windows.Forms.Button btnBox19;
        private System.Windows.Forms.Button btnBox18;
        private System.Windows.Forms.Button btnBox17;
        private System.Windows.Forms.Button btnBox16;
        private System.Windows.Forms.Button btnBox15;
        private System.Windows.Forms.Button btnBox14;
        private System.Windows.Forms.Button btnBox13;
        private System.Windows.Forms.Button btnBox12;
        private System.Windows.Forms.Button btnBox11;
        private System.Windows.Forms.Button btnBox10;
        private System.Windows.Forms.Button btnBox09;
        private System.Windows.Forms.Button btnBox08;
        private System.Windows.Forms.Button btnBox07;
        private System.Windows.Forms.Button btnBox06;
        private System.Windows.Forms.Button btnBox05;
        private System.Windows.Forms.Button btnBox04;
        private System.Windows.Forms.Button btnBox03;
        private System.Windows.Forms.Button btnBox02;
        private System.Windows.Forms.Button btnBox01;
        private System.Windows.Forms.Button btnBox23;
        private System.Windows.Forms.Button btnBox24;
        private System.Windows.Forms.Button btnBox21;
        private System.Windows.Forms.Button btnBox22;
    }
}
