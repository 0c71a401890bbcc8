namespace simuRoad
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelSimulation = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tbCarMessage = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbVy = new System.Windows.Forms.TextBox();
            this.tbVx = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbY = new System.Windows.Forms.TextBox();
            this.tbX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonStepByStep = new System.Windows.Forms.Button();
            this.buttonReboot = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonPause = new System.Windows.Forms.Button();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.timerSimu = new System.Windows.Forms.Timer(this.components);
            this.speedometerControlControl1 = new SpeedometerControl.SpeedometerControlControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.trackBarRight = new System.Windows.Forms.TrackBar();
            this.trackBarCentral = new System.Windows.Forms.TrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trackBarLeft = new System.Windows.Forms.TrackBar();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCentral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSimulation
            // 
            this.panelSimulation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSimulation.BackColor = System.Drawing.SystemColors.Info;
            this.panelSimulation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSimulation.Location = new System.Drawing.Point(410, 0);
            this.panelSimulation.Name = "panelSimulation";
            this.panelSimulation.Size = new System.Drawing.Size(437, 916);
            this.panelSimulation.TabIndex = 0;
            this.panelSimulation.TabStop = true;
            this.panelSimulation.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSimulation_Paint);
            this.panelSimulation.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelSimulation_MouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.tbCarMessage);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbVy);
            this.groupBox1.Controls.Add(this.tbVx);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbY);
            this.groupBox1.Controls.Add(this.tbX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbID);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 151);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 507);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Coche";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(0, 207);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(386, 44);
            this.textBox1.TabIndex = 12;
            this.textBox1.Text = "Para ver los datos en estos controles, posicione el cursor del ratón sobre un coch" +
                "e y haga click sobre él.";
            // 
            // tbCarMessage
            // 
            this.tbCarMessage.Location = new System.Drawing.Point(73, 125);
            this.tbCarMessage.Multiline = true;
            this.tbCarMessage.Name = "tbCarMessage";
            this.tbCarMessage.ReadOnly = true;
            this.tbCarMessage.Size = new System.Drawing.Size(264, 76);
            this.tbCarMessage.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Mensajes";
            // 
            // tbVy
            // 
            this.tbVy.Location = new System.Drawing.Point(190, 86);
            this.tbVy.Name = "tbVy";
            this.tbVy.ReadOnly = true;
            this.tbVy.Size = new System.Drawing.Size(60, 20);
            this.tbVy.TabIndex = 10;
            // 
            // tbVx
            // 
            this.tbVx.Location = new System.Drawing.Point(111, 86);
            this.tbVx.Name = "tbVx";
            this.tbVx.ReadOnly = true;
            this.tbVx.Size = new System.Drawing.Size(60, 20);
            this.tbVx.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Velocidad (Vx,Vy)";
            // 
            // tbY
            // 
            this.tbY.Location = new System.Drawing.Point(168, 56);
            this.tbY.Name = "tbY";
            this.tbY.ReadOnly = true;
            this.tbY.Size = new System.Drawing.Size(60, 20);
            this.tbY.TabIndex = 8;
            // 
            // tbX
            // 
            this.tbX.Location = new System.Drawing.Point(89, 56);
            this.tbX.Name = "tbX";
            this.tbX.ReadOnly = true;
            this.tbX.Size = new System.Drawing.Size(60, 20);
            this.tbX.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Posición (X,Y)";
            // 
            // tbID
            // 
            this.tbID.Enabled = false;
            this.tbID.Location = new System.Drawing.Point(63, 30);
            this.tbID.Name = "tbID";
            this.tbID.ReadOnly = true;
            this.tbID.Size = new System.Drawing.Size(60, 20);
            this.tbID.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonStepByStep);
            this.groupBox2.Controls.Add(this.buttonReboot);
            this.groupBox2.Controls.Add(this.buttonStop);
            this.groupBox2.Controls.Add(this.buttonPause);
            this.groupBox2.Controls.Add(this.buttonPlay);
            this.groupBox2.Location = new System.Drawing.Point(12, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(392, 127);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Control de Simulación";
            // 
            // buttonStepByStep
            // 
            this.buttonStepByStep.Location = new System.Drawing.Point(130, 79);
            this.buttonStepByStep.Name = "buttonStepByStep";
            this.buttonStepByStep.Size = new System.Drawing.Size(75, 23);
            this.buttonStepByStep.TabIndex = 5;
            this.buttonStepByStep.Text = "Paso a paso";
            this.buttonStepByStep.UseVisualStyleBackColor = true;
            this.buttonStepByStep.Click += new System.EventHandler(this.buttonStepByStep_Click);
            // 
            // buttonReboot
            // 
            this.buttonReboot.Location = new System.Drawing.Point(28, 79);
            this.buttonReboot.Name = "buttonReboot";
            this.buttonReboot.Size = new System.Drawing.Size(75, 23);
            this.buttonReboot.TabIndex = 4;
            this.buttonReboot.Text = "Reiniciar";
            this.buttonReboot.UseVisualStyleBackColor = true;
            this.buttonReboot.Click += new System.EventHandler(this.buttonReboot_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(237, 29);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 3;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonPause
            // 
            this.buttonPause.Location = new System.Drawing.Point(130, 29);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new System.Drawing.Size(75, 23);
            this.buttonPause.TabIndex = 2;
            this.buttonPause.Text = "Pause";
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // buttonPlay
            // 
            this.buttonPlay.Location = new System.Drawing.Point(28, 29);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new System.Drawing.Size(75, 23);
            this.buttonPlay.TabIndex = 1;
            this.buttonPlay.Text = "Play";
            this.buttonPlay.UseVisualStyleBackColor = true;
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // timerSimu
            // 
            this.timerSimu.Interval = 10;
            this.timerSimu.Tick += new System.EventHandler(this.timerSimu_Tick);
            // 
            // speedometerControlControl1
            // 
            this.speedometerControlControl1.BackColor = System.Drawing.SystemColors.ControlText;
            this.speedometerControlControl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.speedometerControlControl1.CurrentVelocity = 10F;
            this.speedometerControlControl1.Location = new System.Drawing.Point(12, 408);
            this.speedometerControlControl1.Name = "speedometerControlControl1";
            this.speedometerControlControl1.Radio = 168.6956F;
            this.speedometerControlControl1.Size = new System.Drawing.Size(392, 268);
            this.speedometerControlControl1.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox2);
            this.groupBox3.Controls.Add(this.trackBarRight);
            this.groupBox3.Controls.Add(this.trackBarCentral);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.trackBarLeft);
            this.groupBox3.Location = new System.Drawing.Point(13, 701);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(385, 192);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Control del tráfico";
            // 
            // trackBarRight
            // 
            this.trackBarRight.Location = new System.Drawing.Point(176, 100);
            this.trackBarRight.Maximum = 100;
            this.trackBarRight.Name = "trackBarRight";
            this.trackBarRight.Size = new System.Drawing.Size(203, 45);
            this.trackBarRight.TabIndex = 5;
            this.trackBarRight.Value = 50;
            this.trackBarRight.Scroll += new System.EventHandler(this.trackBarRight_Scroll);
            // 
            // trackBarCentral
            // 
            this.trackBarCentral.Location = new System.Drawing.Point(176, 55);
            this.trackBarCentral.Maximum = 100;
            this.trackBarCentral.Name = "trackBarCentral";
            this.trackBarCentral.Size = new System.Drawing.Size(203, 45);
            this.trackBarCentral.TabIndex = 4;
            this.trackBarCentral.Value = 50;
            this.trackBarCentral.Scroll += new System.EventHandler(this.trackBarCentral_Scroll);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Carril derecho";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 65);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Carril central";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Carril izquierdo";
            // 
            // trackBarLeft
            // 
            this.trackBarLeft.Location = new System.Drawing.Point(176, 10);
            this.trackBarLeft.Maximum = 100;
            this.trackBarLeft.Name = "trackBarLeft";
            this.trackBarLeft.Size = new System.Drawing.Size(203, 45);
            this.trackBarLeft.TabIndex = 0;
            this.trackBarLeft.Value = 50;
            this.trackBarLeft.Scroll += new System.EventHandler(this.trackBarLeft_Scroll);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(16, 142);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(363, 44);
            this.textBox2.TabIndex = 12;
            this.textBox2.Text = "Mueva las barras para controlar el tráfico en cada uno de los carriles. Hacia la d" +
                "erecha aumenta, hacia la izquierda disminuye.";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(847, 916);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.speedometerControlControl1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelSimulation);
            this.Name = "Form1";
            this.Text = "Simulación de conducción";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCentral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLeft)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Road road;
        private System.Windows.Forms.Panel panelSimulation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbY;
        private System.Windows.Forms.TextBox tbX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbVy;
        private System.Windows.Forms.TextBox tbVx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCarMessage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonPause;
        private System.Windows.Forms.Button buttonPlay;
        public void onDeleteVehicle(Vehicle v)
        {
            if (carSelect != null && v.getID() == carSelect.getID())
            {
                carSelect = null;
                if (road.VehicleCount == 0)
                    return;
                carSelect = road.getRandomVehicle();
                carSelect.Selected = true;
                updateDataCarToInterface(carSelect);
            }
        }
        private System.Windows.Forms.Button buttonReboot;
        private System.Windows.Forms.Button buttonStepByStep;
        private System.Windows.Forms.Timer timerSimu;
        private SpeedometerControl.SpeedometerControlControl speedometerControlControl1;
        public System.Drawing.Bitmap textureRoad;
        private System.Windows.Forms.TextBox textBox1;
        public Vehicle carSelect;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TrackBar trackBarRight;
        private System.Windows.Forms.TrackBar trackBarCentral;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar trackBarLeft;
        private System.Windows.Forms.TextBox textBox2;
        public bool isSimulation;
    }
}
