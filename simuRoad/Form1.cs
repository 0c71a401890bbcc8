/*
 * Runs a road traffic simulation in a Windows Forms panel. The constructor builds a Road, hands it
 * to Vehicle, subscribes to its vehicle-removal event and seeds a starting scenario through one of
 * the ini methods. The timer tick or the step button advances the road by a fixed time step, then
 * redraws it off screen and copies the frame to the panel while refreshing the selected car's
 * fields. The isSimulation flag, shared by the buttons and the Paint handler, decides whether
 * Paint draws; while the timer runs, frames come only from the tick. Mouse clicks map pixels back
 * to road coordinates to pick a car, and the track bars write a 0 to 1 value per lane through the
 * road's indexer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace simuRoad
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Constructor de la clase Form1 que se ejecuta cuando se crea una nueva instancia de esta clase.
        /// </summary>
        public Form1()
        {
            // Controls must exist before the rest of the constructor and the handlers refer to
            // them.
            InitializeComponent();

            // The path is relative, so it resolves against the process working directory; if the
            // image cannot be loaded, Bitmap throws and the form is never built.
            textureRoad = new Bitmap("textureRoad.jpg");
            road = new Road();
            // Vehicle receives the road through a static setter; the reset handler repeats this
            // step for its new road.
            Vehicle.setRoad(road);
            // When the road removes the selected car, onDeleteVehicle clears the selection or
            // moves it to a random remaining car.
            road.onDeleteCar += onDeleteVehicle;
            // The reset handler calls create with the same arguments, so startup and reset build
            // the same road layout.
            road.create(3, 200, 4);
            // Startup seeds ini2, while reset seeds ini5, so the two begin with different cars.
            // Lane values from the track bars are applied only when a bar moves or on reset.
            ini2();
            // While this flag is false, the Paint handler draws the initial scene.
            isSimulation = false;
        }

        /// <summary>
        /// Recarga la pantalla para que se puedan visualizar los cambios en cada paso.
        /// </summary>
        public void OnStepInFindRoad()
        {
            // Invalidate only schedules Paint, and Paint draws only while isSimulation is false.
            panelSimulation.Invalidate();
        }

        /// <summary>
        /// Three cars go into track 0, with speeds derived from distance; for example, v1 sits at y
        /// = 70 with vertical speed 34. v0 is created but never inserted.
        /// </summary>
        public void ini9()
        {
            Vehicle v0 = null, v1 = null, v2 = null, v3 = null;
            double distance = 27, centerY = 60;

            v0 = new Vehicle();
            v1 = new Vehicle();
            v1.setID(2);
            v1.setPosition(road.TrackToX(0), centerY + 10);
            v1.setVelocity(new PointF(0, (float)(distance + 7)));
            road.insert(v1);
            v2 = new Vehicle();
            v2.setID(3);
            v2.setPosition(road.TrackToX(0), centerY - 20);
            v2.setVelocity(new PointF(0, (float)(distance + 1)));
            road.insert(v2);
            v3 = new Vehicle();
            v3.setID(4);
            v3.setPosition(road.TrackToX(0), centerY + 25);
            v3.setVelocity(new PointF(0, (float)(distance + 1)));
            road.insert(v3);
        }

        /// <summary>
        /// Five cars, IDs 0 to 4, all moving only along Y: two in track 1 (y = 67 at speed 27, y =
        /// 60 at speed 29) and three in track 0 at y = 62, 40 and 85 with speed 28.
        /// </summary>
        public void ini8()
        {
            double d = 27, cy = 60;
            Vehicle v0 = null, v1 = null, v2 = null, v3 = null, v4 = null;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(1), cy + 7);
            v0.setVelocity(new PointF(0, (float)d));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(road.TrackToX(1), cy);
            v1.setVelocity(new PointF(0, (float)(d + 2)));
            road.insert(v1);

            v2 = new Vehicle();
            v2.setID(2);
            v2.setPosition(road.TrackToX(0), cy + 2);
            v2.setVelocity(new PointF(0, (float)(d + 1)));
            road.insert(v2);
            v3 = new Vehicle();
            v3.setID(3);
            v3.setPosition(road.TrackToX(0), cy - 20);
            v3.setVelocity(new PointF(0, (float)(d + 1)));
            road.insert(v3);
            v4 = new Vehicle();
            v4.setID(4);
            v4.setPosition(road.TrackToX(0), cy + 25);
            v4.setVelocity(new PointF(0, (float)(d + 1)));
            road.insert(v4);
        }

        /// <summary>
        /// Uses raw X values 2 and 10 instead of TrackToX, so the cars are placed by coordinate
        /// rather than by track.
        /// </summary>
        public void ini7()
        {
            Vehicle v0 = null, v1 = null;
            double d2 = 27, d = 35;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(2, 7);
            v0.setVelocity(new PointF(0, (float)d2));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(10, 5);
            v1.setVelocity(new PointF(0, (float)d));
            road.insert(v1);
        }

        /// <summary>
        /// Track 2 holds cars at y = 50 (speed 27) and y = 40 (speed 35); track 1 holds one at y =
        /// 30 with speed 45.
        /// </summary>
        public void ini6()
        {
            Vehicle v0 = null, v1 = null, v2 = null;
            double d2 = 27, d = 35, cy = 50;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(2), cy);
            v0.setVelocity(new PointF(0, (float)d2));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(road.TrackToX(2), cy - 10);
            v1.setVelocity(new PointF(0, (float)d));
            road.insert(v1);
            v2 = new Vehicle();
            v2.setID(2);
            v2.setPosition(road.TrackToX(1), cy - 20);
            v2.setVelocity(new PointF(0, (float)(d + 10)));
            road.insert(v2);
        }

        /// <summary>
        /// Scenario used by the reset handler. It uses fixed coordinates and speeds rather than
        /// TrackToX, for example v1 at (6, 95.49) with speed 25.92.
        /// </summary>
        public void ini5()
        {
            Vehicle v0 = null, v1 = null, v2 = null;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(0, 10);
            v0.setVelocity(new PointF(0, 28.02F));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(6, 95.49);
            v1.setVelocity(new PointF(0, 25.92F));
            road.insert(v1);

            v2 = new Vehicle();
            v2.setID(2);
            v2.setPosition(10, 77.4);
            v2.setVelocity(new PointF(0, 28));

            road.insert(v2);
        }

        /// <summary>
        /// Same layout as ini6 with fixed Y values of 50, 40 and 10; v1 and v2 are both given ID 1.
        /// </summary>
        public void ini4()
        {
            Vehicle v0 = null, v1 = null, v2 = null;
            double d2 = 27, d = 35;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(2), 50);
            v0.setVelocity(new PointF(0, (float)d2));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(road.TrackToX(2), 40);
            v1.setVelocity(new PointF(0, (float)d));
            road.insert(v1);
            v2 = new Vehicle();
            v2.setID(1);
            v2.setPosition(road.TrackToX(1), 10);
            v2.setVelocity(new PointF(0, (float)(d + 10)));
            road.insert(v2);
        }

        /// <summary>
        /// Two cars in track 2, at y = 50 with speed 27 and at y = 40 with speed 35.
        /// </summary>
        public void ini3()
        {
            Vehicle v0 = null, v1 = null;
            double d2 = 27, d = 35;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(2), 50);
            v0.setVelocity(new PointF(0, (float)d2));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(road.TrackToX(2), 40);
            v1.setVelocity(new PointF(0, (float)d));
            road.insert(v1);
        }

        /// <summary>
        /// Startup scenario: track 2 has cars at y = 50 (speed 27) and y = 40 (speed 32), and track
        /// 1 has cars at y = 45 (speed 38) and y = 20 (speed 32).
        /// </summary>
        public void ini2()
        {
            Vehicle v0 = null, v1 = null, v2 = null, v3 = null;
            double d2 = 27, d = 32;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(2), 50);
            v0.setVelocity(new PointF(0, (float)d2));
            road.insert(v0);
            v1 = new Vehicle();
            v1.setID(1);
            v1.setPosition(road.TrackToX(2), 40);
            v1.setVelocity(new PointF(0, (float)d));
            road.insert(v1);
            v2 = new Vehicle();
            v2.setID(2);
            v2.setPosition(road.TrackToX(1), 45);
            v2.setVelocity(new PointF(0, (float)(d + 6)));
            road.insert(v2);
            v3 = new Vehicle();
            v3.setID(3);
            v3.setPosition(road.TrackToX(1), 20);
            v3.setVelocity(new PointF(0, (float)(d + 0)));
            road.insert(v3);
        }

        /// <summary>
        /// A single car in track 2 at y = 50 with vertical speed 1.
        /// </summary>
        public void ini1()
        {
            Vehicle v0 = null;
            v0 = new Vehicle();
            v0.setID(0);
            v0.setPosition(road.TrackToX(2), 50);
            v0.setVelocity(new PointF(0, 1));
            road.insert(v0);
        }

        #region Graphics rutines
        /// <summary>
        /// Inicializa y dibuja todos los objetos en el panel.
        /// </summary>
        private void draw(Graphics g)
        {
            double metersToPixels;
            // One scale factor maps road units to pixels so that the whole road length fits the
            // panel height; a 900-pixel panel and a length of 200 give 4.5.
            metersToPixels = panelSimulation.ClientRectangle.Height / road.LenghRoad;

            // The frame is built in an off-screen bitmap and copied to the panel in one DrawImage
            // call at the end.
            Bitmap bm = new Bitmap(panelSimulation.Width, panelSimulation.Height);
            Graphics memoryGraphic = Graphics.FromImage(bm);

            // The fill uses the form's size, which is at least the panel's, so the whole bitmap
            // gets a background.
            memoryGraphic.FillRectangle(Brushes.Beige, 0, 0, this.Width, this.Height);

            // Shifting the origin to the panel's horizontal center and then scaling uniformly
            // makes the road texture start at mid-panel; the click handler undoes the same shift.
            memoryGraphic.TranslateTransform((float)(panelSimulation.ClientRectangle.Width / 2.0), 0f);
            memoryGraphic.ScaleTransform((float)metersToPixels, (float)metersToPixels);
            memoryGraphic.DrawImage(textureRoad, 0, 0, (float)road.WidthRoad, (float)road.LenghRoad);
            try
            {
                // Any exception from road drawing is caught here: the timer is switched off, and
                // whatever was already drawn into the bitmap is still copied to the panel.
                road.draw(memoryGraphic);
            }
            catch (Exception)
            {
                timerSimu.Enabled = false;
            }

            g.DrawImage(bm, 0, 0);
            // The bitmap and its Graphics are created on every frame, so both are disposed here
            // after the copy.
            memoryGraphic.Dispose();
            bm.Dispose();
        }

        /// <summary>
        /// Evento que vuelve a pintar el panel cuando el tamaño de la pantalla se cambia.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Passing true also invalidates child controls, so the panel repaints too, subject to
            // the isSimulation check in its Paint handler.
            this.Invalidate(true);
        }

        /// <summary>
        /// Evento que permite pintar el panel, si la simulación todavía no se ha iniciado.
        /// </summary>
        private void panelSimulation_Paint(object sender, PaintEventArgs e)
        {
            // While the timer runs, the tick draws each frame, so Paint skips drawing to avoid a
            // second render.
            if (!isSimulation)
                draw(e.Graphics);
        }

        /// <summary>
        /// Evento que permite seleccionar un vehiculo y mostrar su información en los controles.
        /// </summary>
        private void panelSimulation_MouseClick(object sender, MouseEventArgs e)
        {
            Vehicle v = null;
            double metersToPixels;
            Point p;
            metersToPixels = panelSimulation.ClientRectangle.Height / road.LenghRoad;
            p = new Point();
            // Example: with 4.5 pixels per unit and a 440-pixel-wide panel, the visible width is
            // 97.8 units and the half-width is 48.9.
            double widthRoad = panelSimulation.ClientRectangle.Width / metersToPixels;
            widthRoad = widthRoad / 2.0;
            // A click at (300, 450) gives X = 300 / 4.5 − 48.9 ≈ 17.8, truncated to 17, and Y =
            // length − 100; road Y is counted from the bottom, while pixel rows grow downward.
            p.X = (int)(e.X / metersToPixels - widthRoad);
            p.Y = (int)(road.LenghRoad - e.Y / metersToPixels);
            // Every car is deselected before the search; if the click hits no car, nothing stays
            // marked, but carSelect keeps its previous reference.
            road.deselect();
            v = road.findCarPosition(p);
            if (v != null)
            {
                updateDataCarToInterface(v);
                v.Selected = true;
                panelSimulation.Invalidate();
                carSelect = v;
            }
        }

        /// <summary>
        /// Muestra la información de un vehiculo en los controles correspondientes.
        /// </summary>
        /// <param name="v">Vehiculo a mostrar.</param>
        private void updateDataCarToInterface(Vehicle v)
        {
            tbID.Text = v.getID().ToString();
            tbX.Text = v.getPosition().X.ToString();
            tbY.Text = v.getPosition().Y.ToString();
            tbVx.Text = v.getVelocity().X.ToString();
            tbVy.Text = v.getVelocity().Y.ToString();
            // The speedometer shows the km-based value, while the text boxes show the raw velocity
            // components.
            speedometerControlControl1.CurrentVelocity = (float)v.getVelocityKm();
            tbCarMessage.Text = v.MessageText;
        }

        /// <summary>
        /// Evento que avanza un paso en la simulación.
        /// </summary>
        private void buttonStepByStep_Click(object sender, EventArgs e)
        {
            Graphics g = null;
            // A step advances 0.05, five times the step of one timer tick.
            road.moveVehicles(0.05);
            // CreateGraphics draws at once and bypasses Paint, so the step is shown whatever the
            // value of isSimulation.
            g = panelSimulation.CreateGraphics();
            draw(g);
            g.Dispose();
            //Un paso no pone en marcha la simulación: el panel se pinta si el temporizador está parado
            isSimulation = timerSimu.Enabled;
        }

        /// <summary>
        /// Evento del botón de comenzar la simulación.
        /// </summary>
        private void buttonPlay_Click(object sender, EventArgs e)
        {
            timerSimu.Enabled = true;
            isSimulation = true;
        }

        /// <summary>
        /// Evento de un Timer que va avanzando diferentes pasos en la simulación.
        /// </summary>
        private void timerSimu_Tick(object sender, EventArgs e)
        {
            Graphics g = null;
            // The timer is disabled while the step runs and re-enabled at the end, so the 10 ms
            // interval counts from the end of each step's work.
            timerSimu.Enabled = false;
            road.moveVehicles(0.01);
            g = panelSimulation.CreateGraphics();
            draw(g);
            g.Dispose();
            // carSelect may come from a click or from onDeleteVehicle; its fields are refreshed on
            // every tick.
            if (carSelect != null)
            {
                updateDataCarToInterface(carSelect);
            }
            timerSimu.Enabled = true;
        }

        /// <summary>
        /// Se para la simulación.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Stop and Pause do the same thing here: the timer halts and Paint resumes drawing.
            timerSimu.Enabled = false;
            isSimulation = false;
        }

        /// <summary>
        /// Evento que reinicia la simulación, borrrando todo lo que existía anteriormente.
        /// </summary>
        private void buttonReboot_Click(object sender, EventArgs e)
        {
            if (road != null)
            {
                // The old road is disposed before the new one is built; carSelect is left
                // unchanged.
                road.Dispose();
                road = null;
            }
            road = new Road();
            Vehicle.setRoad(road);
            // The new road needs its own subscription, because the handler was attached to the old
            // instance.
            road.onDeleteCar += onDeleteVehicle;
            road.create(3, 200, 4);
            // Calling the scroll handlers copies the current bar positions into the new road's
            // lanes.
            trackBarLeft_Scroll(sender, e);
            trackBarCentral_Scroll(sender, e);
            trackBarRight_Scroll(sender, e);
            ini5();
            panelSimulation.Invalidate();
            isSimulation = false;
            timerSimu.Enabled = false;
        }

        /// <summary>
        /// Evento que pausa la simulación.
        /// </summary>
        private void buttonPause_Click(object sender, EventArgs e)
        {
            timerSimu.Enabled = false;
            isSimulation = false;
        }

        /// <summary>
        /// Evento que cambia la probabilidad de entrada de coches en el carril izquierdo.
        /// </summary>
        private void trackBarLeft_Scroll(object sender, EventArgs e)
        {
            // The bar range 0 to 100 is mapped to 0 to 1; the default bar value of 50 gives 0.5
            // for this lane.
            road[0] = trackBarLeft.Value / 100f;
        }

        /// <summary>
        /// Evento que cambia la probabilidad de entrada de coches en el carril central.
        /// </summary>
        private void trackBarCentral_Scroll(object sender, EventArgs e)
        {
            road[1] = trackBarCentral.Value / 100f;
        }

        /// <summary>
        /// Evento que cambia la probabilidad de entrada de coches en el carril derecho.
        /// </summary>
        private void trackBarRight_Scroll(object sender, EventArgs e)
        {
            road[2] = trackBarRight.Value / 100f;
        }
        #endregion

    }
}
