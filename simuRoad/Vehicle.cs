/*
 * Models one car on a simulated multi-lane road and renders it with GDI+. A shared Road instance,
 * set once through setRoad, answers the distance and lane questions that move, track and
 * isVehicleOnTrackObjetive ask. Each simulation step move reads the gaps around the car, then
 * picks a state and an acceleration. It then advances position and forward speed by incT seconds.
 * draw paints the shared car image, plus markers that depend on state and selection. Dispose(true)
 * only writes a debug line naming the car's ID.
 */
using System;
using System.Diagnostics;
using System.Drawing;

public class Vehicle : IDisposable
{
    #region Members
    protected double lengh;
    protected double width;
    protected static Image imageCar;
    protected int startBehaviourRandom;
    /// <summary>
    /// Road-space front-left corner of the car in metres; Y grows along the direction of travel and
    /// the body extends from Y down to Y - lengh, as isInside shows.
    /// </summary>
    protected PointF position;
    /// <summary>
    /// Track index the car steers to while in states 3 or 4; set by setTrackAdvance relative to the
    /// current track.
    /// </summary>
    protected int trackObjetive;
    protected double directionRotate;
    protected PointF velocity;
    protected double aceleration;
    protected int ID;
    protected static Road road;
    protected int state;
    protected int beginRandomBehaviour;
    /// <summary>
    /// Forward speed in m/s that free driving accelerates towards; seeded by setVelocity and nudged
    /// by randomBehaviour.
    /// </summary>
    protected double velocityDesirable;
    protected string textMessage;
    static public double MaxVelocity = 200;// Maximum Velocity acceptable by the car  
    /// <summary>
    /// Minimum gap in metres needed behind in the target lane, and the floor for the gap needed
    /// ahead, before a lane change starts.
    /// </summary>
    static public double minDistForAdvanced = 25;

    public int numTexelSpaceByVehicleLength;
    public int numTexelSpaceByVehicleWidth;
    public bool bSelected;
    #endregion

    #region Constructor
    /// <summary>
    /// Crea un coche parado de 4 m de largo y 2 m de ancho.
    /// </summary>
    public Vehicle()
    {
        lengh = 4;
        width = 2;
    }
    #endregion

    #region Metods

    /// <summary>
    /// Loads the image once for all vehicles from a path relative to the working directory; if the
    /// file is missing the exception surfaces as a TypeInitializationException on first use of
    /// Vehicle.
    /// </summary>
    static Vehicle()
    {
        imageCar = Image.FromFile("cocheCar2.jpg");
    }


    /// <summary>
    /// It is called when a vehicle is destroyed.
    /// </summary>
    private void destroyVehicle()
    {
        Debug.WriteLine(string.Format("Coche {0} destruido", ID));
    }
    /// <summary>
    /// The road is static and shared, so it must be set before any vehicle calls move, track or
    /// isVehicleOnTrackObjetive.
    /// </summary>
    public static void setRoad(Road r) { road = r; }

    public void setID(int id)
    {
        this.ID = id;
        Debug.WriteLine(string.Format("Coche Establecido {0}", this.ID));

    }

    public int getID() { return ID; }

    public double getLength() { return lengh; }
    public double getWidth() { return width; }
    public int getState() { return state; }
    /// <summary>
    /// Screen Y is the clip height minus road Y, so cars advance upwards and the rectangle's lower
    /// edge is the rear of the car.
    /// </summary>
    public void draw(Graphics dc)
    {
        Pen pen = null;
        Pen penSelected = null;
        double w, l;        
         RectangleF rectVehicle;

        rectVehicle = new RectangleF(position.X, dc.VisibleClipBounds.Height - position.Y, (float)width, (float)lengh);
        
        if (rectVehicle.Width < 0)
            w = 0;
        if((position.X<0)&(position.Y<0.0))
            l = 0;
        if ((rectVehicle.Left < 0) & (rectVehicle.Top < 0) & (rectVehicle.Left < 0) & (rectVehicle.Bottom < 0))
            w = 0;

        dc.DrawImage(imageCar, rectVehicle);

        // States 2 (braking) and 9 (random slow-down) mark the two rear corners with 0.5-unit red
        // squares.
        if (state == 2 | state == 9)
        {
            RectangleF rect00, rect10;
            rect00 = new RectangleF(position.X, (float)(dc.VisibleClipBounds.Height - position.Y + lengh - 0.5), 0.5f, 0.5f);
            dc.FillRectangle(Brushes.Red, rect00);
            rect10 = new RectangleF((float)(position.X + width - 0.5), (float)(dc.VisibleClipBounds.Height - position.Y + lengh - 0.5), 0.5f, 0.5f);
            dc.FillRectangle(Brushes.Red, rect10);

        }
        // An accident is shown as a yellow cross drawn corner to corner over the car's rectangle.
        if (state == 7)
        {
            RectangleF rectAccident;
            PointF ptIni, ptEnd;
            pen = new Pen(Color.Yellow, 0.5f);
            rectAccident = new RectangleF(position.X, (float)(dc.VisibleClipBounds.Height - position.Y + lengh), 1, 2);
            ptIni = new PointF();
            ptEnd = new PointF();
            ptIni.X = position.X;
            ptIni.Y = dc.VisibleClipBounds.Height - position.Y;
            ptEnd.X = (float)(ptIni.X + width);
            ptEnd.Y = (float)(ptIni.Y + lengh);


            dc.DrawLine(pen, ptIni, ptEnd);
            ptIni.X = (float)(ptIni.X + width);
            ptEnd.X = position.X;
            dc.DrawLine(pen, ptIni, ptEnd);
            pen.Dispose();
        }

        //PintarAcelerando
        if (aceleration > 0)
        {
            RectangleF rect;
            rect = new RectangleF(position.X, (float)(dc.VisibleClipBounds.Height - position.Y + lengh - 2), 1, 2);
        }

        // Selection draws a white ellipse one unit wider than the car, shifted one unit left.
        if (bSelected)
        {
            RectangleF rect;
            rect = new RectangleF(position.X - 1, dc.VisibleClipBounds.Height - position.Y, (float)(width + 1), (float)lengh);
            penSelected = new Pen(Brushes.White, 0.5f);
            dc.DrawEllipse(penSelected, rect);
            penSelected.Dispose();
        }

    }

    public void setPosition(double x, double y)
    {
        if (x < 0 | y < 0)
        {
            int a = 0;
        }
        position.X = (float)x;
        position.Y = (float)y;
    }
    public PointF getPosition()
    {
        return position;
    }
    public PointF getVelocity()
    {
        return velocity;
    }

    public double getVelocityModule()
    {
        double velocidadModule;
        // Components are widened to double before squaring, so the sum is not rounded to float
        // precision.
        velocidadModule = Math.Sqrt((double)velocity.X * velocity.X + (double)velocity.Y * velocity.Y);
        return velocidadModule;
    }

    /// <summary>
    /// Converts the speed modulus from m/s: 25 m/s gives 25 * 3600 / 1000 = 90 km/h.
    /// </summary>
    public double getVelocityKm()
    {
        double velocidadModuleKm;
        double velocidadModule;
        velocidadModule = getVelocityModule();
        velocidadModuleKm = toKmH(velocidadModule);


        return velocidadModuleKm;
    }
    /// <summary>
    /// The forward component also becomes the desired cruising speed, so the initial speed is what
    /// free driving returns to.
    /// </summary>
    public void setVelocity(PointF v) { velocity = v; velocityDesirable = v.Y; }
    /// <summary>
    /// State 7 makes move stop lateral motion while this -6 m/s² deceleration, untouched by move,
    /// brings forward speed down to zero.
    /// </summary>
    public void setAccident()
    {
        state = 7;
        aceleration = -6;
    }
    public double distanceBraking()
    {
        double velocMetersSeg = (double)velocity.X * velocity.X + (double)velocity.Y * velocity.Y;
        velocMetersSeg = Math.Sqrt(velocMetersSeg);
        double breakingDist;
        double velocSquare = velocMetersSeg * velocMetersSeg;
        // Stopping distance v² / (2 * 4.312), the same deceleration move uses when braking; at 20
        // m/s this gives 400 / 8.624 ≈ 46.4 m.
        breakingDist = (velocSquare) / (8.624 * 1);
        return breakingDist;
    }
    public double toKmH(double velocMetersSeg)
    {
        double velocKmPerHour;
        velocKmPerHour = velocMetersSeg * 3600 / 1000;
        return velocKmPerHour;
    }

    public void setTrackAdvance(int incTrack)
    {
        // Negative increments target a track to the left (lower X), positive ones a track to the
        // right.
        int currentTrack = track();
        this.trackObjetive = currentTrack + incTrack;
    }

    /// <summary>
    /// The method returns the track of a vehicle. We will calculate the number of the track given its position  
    /// in the matrix that represents the road, and with the width of each Track.
    /// </summary>
    /// <returns></returns>
    public int track()
    {
        int iTrack;
        PointF p;

        p = getPosition();
        // Truncating division by the track width: X = 7 with a width of 3.5 gives track 2, and X =
        // 6.9 gives track 1.
        iTrack = (int)(p.X / road.WidthTrack);
        return iTrack;
    }

    /// <summary>
    /// Method returns if a point Posi is inside of rect Vehicle
    /// </summary>
    /// <param name="posi"></param>
    public bool isInside(PointF posi)
    {
        bool bIsInside;
        RectangleF vRect;
        // The negative height makes Bottom equal Y - lengh, so with position (3, 100), width 2 and
        // lengh 4 the car covers X 3..5 and Y 96..100, edges included.
        vRect = new RectangleF(position.X, position.Y, (float)width, 0.0f - (float)lengh);
        if (posi.X >= vRect.Left && posi.X <= vRect.Right && posi.Y <= vRect.Top && posi.Y >= vRect.Bottom)
        {
            bIsInside = true;
        }
        else
        {
            bIsInside = false;
        }
        return bIsInside;

    }

    #endregion
    #region Properties
    public bool Selected
    {
        set { bSelected = value; }
        get { return bSelected; }
    }

    public string MessageText
    {
        get { return textMessage; }
    }

    #endregion

    #region Events
    #endregion

    #region Debug
    /// <summary>
    /// v0 must be non-null; each neighbour is logged only when present.
    /// </summary>
    public void debugWheel(Vehicle v0, Vehicle vInFront, Vehicle vBefore, Vehicle vBehind)
    {
        Debug.WriteLine("INI   Vehicle::debugWheel");
        v0.debug();
        if (vInFront != null)
        {
            vInFront.debug();
        }
        if (vBefore != null)
        {
            vBefore.debug();
        }
        if (vBehind != null)
        {            
            vBehind.debug();
        }
        Debug.WriteLine("FIN    Vehicle::debugWheel");
    }
    public void debug()
    {
        Debug.WriteLine("---------------------------------");

        float vely, velx, x, y;
        int id = ID;
        Debug.WriteLine("Coche: " + id);
        y = position.Y;
        x = position.X;
        Debug.WriteLine("Posición: " + x + "  " + y);
        vely = velocity.Y;
        velx = velocity.X;
        Debug.WriteLine("Velocidad: " + velx + "  " + vely);
        Debug.WriteLine("---------------------------------");
    }
    #endregion

    public double randomBehaviour()
    {
        Random rnd = null;

        // The tick count is truncated to int and compared with startBehaviourRandom, which starts
        // at 0.
        int ticks = (int)Module1.GetTickCount();
        double inc = 0;

        // A new random change happens at most once per 5000 ticks; between changes the method
        // returns 0 and leaves state alone.
        if (ticks - startBehaviourRandom > 5000)
        {
            startBehaviourRandom = ticks;
            beginRandomBehaviour = ticks;
            rnd = new Random();
            // Parity of a number below 100 picks the direction, and Next(1, 3) yields 1 or 2, so
            // the desired speed moves by ±1 or ±2 m/s.
            if (rnd.Next(100) % 2 == 0)
            {
                inc = rnd.Next(1, 3);
                state = 8;
            }
            else
            {
                inc = -rnd.Next(1, 3);
                state = 9;
            }
        }
        return inc;
    }

    /// <summary>
    /// Mueve el coche durante incT segundos. Estados: 0 circula, 2 frena, 3 adelanta por la izquierda,
    /// 4 vuelve al carril derecho, 7 accidente, 8 y 9 cambia al azar su velocidad deseada.
    /// </summary>
    /// <param name="incT">Incremento de tiempo en segundos</param>
    public unsafe void move(double incT)
    {
        int idFront, idTrack;
        double distFront, distRoom;
        bool bRoomFront;
        // Half of the 8.624 divisor in distanceBraking, so braking at this rate stops the car
        // within the distance that method predicts.
        const double acelerationBraking = 4.312; // la que supone distanceBraking
        const double acelerationNormal = 2;
        const float velocityLateral = 4;

        // An accident skips all gap checks; only the position and speed update at the end still
        // run.
        if (state == 7)
        {
            // Accidente: sin maniobras, frena hasta pararse
            velocity.X = 0;
            textMessage = "Accidente";
        }
        else
        {
            distFront = road.areThereVehicleAt(ID, Road.maxDistVisibleCar, width, position, &idFront);
            // There is room ahead when the gap to the car in front covers the stopping distance
            // plus the road's security margin.
            bRoomFront = distFront >= distanceBraking() + Road.securityDistance;
            // El carril al que se cambia debe tener sitio delante para no tener que frenar
            distRoom = Math.Max(minDistForAdvanced, distanceBraking() + Road.securityDistance);
            // A lane change in progress finishes before any new decision; forward speed holds if
            // there is room ahead, otherwise the car brakes while it moves sideways.
            if (state == 3 || state == 4)
            {
                // Cambiando de carril hasta llegar al carril objetivo
                aceleration = bRoomFront ? 0 : -acelerationBraking;
                if (isVehicleOnTrackObjetive())
                {
                    // Snapping to the track's X removes the lateral overshoot of up to 0.5 m
                    // allowed by isVehicleOnTrackObjetive.
                    position.X = (float)road.TrackToX(trackObjetive);
                    velocity.X = 0;
                    state = 0;
                }
            }
            else if (!bRoomFront && road.getSpaceToAdvanceBeforeLeft(this, distRoom, &idTrack) >= distRoom
                && road.getSpaceToAdvanceBehindLeft(this, minDistForAdvanced, &idTrack) >= minDistForAdvanced)
            {
                // The checks run in priority order: overtaking on the left is tried before
                // braking, and returning to the right lane is tried before free driving.
                setTrackAdvance(-1);
                velocity.X = -velocityLateral;
                aceleration = 0;
                state = 3;
                textMessage = string.Format("Adelanta al coche {0}", idFront);
            }
            else if (!bRoomFront)
            {
                // No room ahead and no room on the left, so the car brakes in its lane.
                aceleration = -acelerationBraking;
                state = 2;
                textMessage = string.Format("Frena por el coche {0} a {1:0.0} m", idFront, distFront);
            }
            else if (road.getSpaceToAdvanceBeforeRight(this, distRoom, &idTrack) >= distRoom
                && road.getSpaceToAdvanceBehindRight(this, minDistForAdvanced, &idTrack) >= minDistForAdvanced)
            {
                // With room ahead, the car moves back right whenever the right lane has the same
                // gaps ahead and behind that an overtake needs.
                setTrackAdvance(1);
                velocity.X = velocityLateral;
                aceleration = 0;
                state = 4;
                textMessage = "Vuelve al carril derecho";
            }
            else
            {
                // Circula libre hacia su velocidad deseada, que cambia al azar (estados 8 y 9)
                if ((state != 8 && state != 9) || Math.Abs(velocityDesirable - velocity.Y) < 0.01)
                    state = 0;
                // MaxVelocity is in km/h, so the cap is 200 * 1000 / 3600 ≈ 55.6 m/s.
                velocityDesirable = Math.Min(velocityDesirable + randomBehaviour(), MaxVelocity * 1000 / 3600);
                // Acceleration aims to reach the desired speed in one step but is clamped to ±2
                // m/s²: desired 30, current 25 and incT 0.1 give 50, so 2 is used.
                aceleration = Math.Max(-acelerationNormal, Math.Min(acelerationNormal, (velocityDesirable - velocity.Y) / incT));
                textMessage = string.Format("Circula a {0:0} km/h", getVelocityKm());
            }
        }
        // Position advances with the speed from the start of the step, before the speed itself is
        // updated.
        position.X = (float)(position.X + velocity.X * incT);
        position.Y = (float)(position.Y + velocity.Y * incT);
        // Forward speed is floored at zero, so braking or an accident never makes the car reverse.
        velocity.Y = (float)Math.Max(0, velocity.Y + aceleration * incT);
    }

    public bool isVehicleOnTrackObjetive()
    {
        bool bIsOnTrackObjetive;
        // The lane change counts as done within 0.5 m of the target track.
        double distCarToTrackObjetive = road.getDistToTrack(this, trackObjetive);
        if (distCarToTrackObjetive <= 0.5)
        {
            bIsOnTrackObjetive = true;
        }
        else
        {
            bIsOnTrackObjetive = false;
        }
        return bIsOnTrackObjetive;
    }

    protected virtual void Dispose(bool bRaise)
    {
        // Only the explicit Dispose path logs the destruction; the false branch does nothing.
        if (bRaise)
        {
            destroyVehicle();
        }
    }    
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
