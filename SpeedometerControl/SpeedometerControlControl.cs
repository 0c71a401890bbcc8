/*
 * A Windows Forms control that draws a speedometer dial, labelled 0 to 200 in steps of 10, with a
 * red needle pointing at CurrentVelocity. Resize works out the dial's origin and radius from the
 * client size and asks for a repaint. Paint draws the dial and needle into an off-screen bitmap
 * the size of the client area, then copies that bitmap to the screen. Changing CurrentVelocity
 * also triggers a repaint, and the constructor creates the pens and font once.
 */
using System; 
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms; 
using System.Drawing.Drawing2D;

namespace SpeedometerControl
{
    public class SpeedometerControlControl : System.Windows.Forms.UserControl
    {
        public Bitmap numbers;
        public float _velocity = 0;
        public Font fontText;
        public Pen needlePen,lineMarkPen,circlePen;
        public PointF needleOrigin;
        float radio;
        public PointF Origin;
        
        private System.ComponentModel.Container components = null;

        public float CurrentVelocity
        {
            get { return _velocity; }
            set {
                // Only a changed value repaints, so assigning the same speed again costs no
                // redraw.
                if (_velocity != value) { _velocity = value;
                 Invalidate(false);
                }
            }

        }
        public float Radio { get { return radio; } set { radio=value;} }

        public SpeedometerControlControl()
        {
            bool created = false;
            // If InitializeComponent or ini throws, the finally block disposes the base control
            // before the exception leaves the constructor.
            try
            {
                InitializeComponent();
                ini();
                created = true;
            }
            finally {
                if (!created) base.Dispose(true); } }


        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SpeedometerControlControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.DoubleBuffered = true;
            this.Name = "SpeedometerControlControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SpeedometerControlControl_Paint);
            this.Resize += new System.EventHandler(this.SpeedometerControlControl_Resize);
            this.ResumeLayout(false);
        } //InitializeComponent


        private void SpeedometerControlControl_Paint(Object sender,PaintEventArgs e)
        {
            draw(e);    
        } //SpeedometerControlControl_Paint

        private void draw(System.Windows.Forms.PaintEventArgs e)
        {

            uint startTime = 0;
            Bitmap b = null;
            Graphics g = null;
            int j=0;
            Point v, lastV;

            startTime = Module1.GetTickCount();
            RectangleF cr;
            cr = ClientRectangle;
            b = new System.Drawing.Bitmap((int)cr.Width, (int)cr.Height, e.Graphics);
            g = Graphics.FromImage(b);

            // Drawing coordinates are shifted so that (0,0) lands at Origin: half the width across
            // and a third of the height down.
            g.TranslateTransform(this.Origin.X,this.Origin.Y);
            v=new Point();
            lastV=new Point();
            string s = null;

            // For each step, the label goes at the full radius and a tick line runs from half the
            // radius out to the label.
            for (j=0;j<=200;j=j+10)
            {
                s = string.Format("{0}",j);
                v = velocityToPoint(j,this.Radio);
                // velocityToPoint returns Y pointing up, so it is flipped here and offset by
                // needleOrigin.Y because screen Y grows downward.
                v.Y = (int)(needleOrigin.Y - v.Y);
                g.DrawString(s, fontText, Brushes.CadetBlue,v.X,v.Y);
                lastV = velocityToPoint(j,this.Radio/2d);
                lastV.Y = (int)(needleOrigin.Y - lastV.Y);
                g.DrawLine(lineMarkPen,lastV,v);
            }

            


            v = velocityToPoint(this.CurrentVelocity,this.Radio);
            v.Y = (int)(needleOrigin.Y - v.Y);
            PointF p;
            // This builds a 10 by 10 box centred on needleOrigin, which is filled red as the
            // needle's hub.
            p = needleOrigin;
            p.X = p.X-5;
            p.Y = p.Y-5;
            Size sz;
            sz = new Size();
            sz.Width = 10;
            sz.Height = 10;
            
            RectangleF recta;
            recta = new RectangleF(p,sz);
            g.FillEllipse(Brushes.Red,recta);
            g.DrawLine(needlePen,needleOrigin,v);
	        
            uint endTime= 0;
	        endTime = Module1.GetTickCount();
	        endTime = endTime - startTime;

            // The finished frame is copied to the screen in one step, and only then are its
            // Graphics and bitmap disposed.
            e.Graphics.DrawImageUnscaled(b,0,0);
            g.Dispose();
            b.Dispose();
            uint totalTime = Module1.GetTickCount();
            totalTime = totalTime - startTime;

        } //draw


        private Point velocityToPoint(float v,double r)
        {
            float angle;
            
            Point point =new Point();
            
            // The speed is used as degrees turned clockwise from 190. With r = 100, v = 100 gives
            // 90°, so the point is (0,100), straight up. v = 0 gives 190° and v = 200 gives -10°,
            // just below horizontal on the left and right.
            angle = 190 - v;
            angle =(float)(Math.PI * angle/180);
            // Casting to int truncates the coordinates toward zero.
            point.X = (int)(r * Math.Cos(angle));
            point.Y = (int)(r * Math.Sin(angle));
            return point;
        } //velocityToPoint


        private void createBmpNumber(Graphics g)
        {
            Graphics gMemory = null;
            int i;
            string s = null;
            Font fontArial = null;
            fontArial = new Font("Arial", 8);
            Point v;
            v = new Point();
            numbers = new Bitmap((int)this.ClientRectangle.Width, (int)this.ClientRectangle.Width, g);
            gMemory = Graphics.FromImage(numbers);
            
            for (i=0;i<=200;i=i+10)
            {
                s = string.Format("{0}",i);
                v = velocityToPoint(i,this.Radio);
                gMemory.DrawString(s, fontArial,Brushes.Blue,v.X,needleOrigin.Y-v.Y);
            }
        } //createBmpNumber


        void ini()
        {
            fontText= new System.Drawing.Font("Arial", 8f);
            needlePen = new Pen(Color.Red,2);
            lineMarkPen = new Pen(Color.Blue,1);
            circlePen = new Pen(Color.White,3);
        } // ini

        private void SpeedometerControlControl_Resize(object sender, EventArgs e)
        {
            needleOrigin.X=0;
            // Height/3 is integer division before the cast, while Origin.Y below divides as a
            // double.
            needleOrigin.Y=(float)(this.ClientRectangle.Height/3);
            Origin.X= (float)(this.ClientRectangle.Width/2d);
            Origin.Y= (float)(this.ClientRectangle.Height/3d);
            // The radius scales with width; a 230-pixel-wide control gets a radius of 100.
            Radio =  (float)(this.ClientRectangle.Width/2.3);	
            Invalidate(false);
        } //Resize

        protected override void Dispose(bool disposing)
        { if (disposing)
            {try
                {
                    removeComponents();
		        } finally { base.Dispose(true);} }
            else  base.Dispose(false);
        }

        private void removeComponents()
        {
            if (components != null) { components.Dispose(); } }
        
    }
} //SpeedometerControl
