using System;
using System.Drawing;
using System.Collections;
 
/// <summary>
/// Manejador del evento de vehiculo eliminado
/// </summary>
public delegate void DeleteCarHandle(Vehicle v);

public partial class Road : IDisposable
{
   //Eventos
   public event DeleteCarHandle onDeleteCar;

   //Constantes
   public static double securityDistance = 10;
   /// <summary>
   /// Distance the searches return when no vehicle is found in the scanned area.
   /// </summary>
   public static double maxDistanceVehicleFront = 1000000000;
   public static double maxDistVisibleCar = 100;
   
   // Atributos
   private int countStep;
   /// <summary>
   /// time accumulates incT; oldTime is the time of the last vehicle generation, see moveVehicles.
   /// </summary>
   private double time, oldTime;

   /// <summary>
   /// Next id to assign. It only grows, so ids are never reused after a removal.
   /// </summary>
   private int countVehicles; 

   private float[] probTracks;
   private int numTracks;
   
   private double lengthTrack;         //Longitud fija de la carretera en metros
   private double widthTrack;          //Ancho de un carril en metros
   /// <summary>
   /// Grid indexed [row along the road, column across the lanes], one texel per fx metres. -1 is
   /// free, -4 marks a lane centre, values &gt;= 0 are vehicle ids. Searches treat anything below 0
   /// as free.
   /// </summary>
   private int[,] roadPosition;  //Todas las posiciones de la carretera (metros)
   /// <summary>
   /// Next-step grid: moveVehicles rebuilds it from scratch and then copies it into roadPosition.
   /// </summary>
   private int[,] roadPositionTmp;  //Todas las posiciones de la carretera (metros)
   
   private ArrayList vehicles;    //Todos los vehiculos

   /// <summary>
   /// Ids queued during a move pass and removed afterwards, so the vehicles list does not change
   /// while it is iterated.
   /// </summary>
   private ArrayList vehiclesToRemove;    //Todos los vehiculos a eliminar
   
   /// <summary>
   /// Lanza el evento de vehiculo eliminado
   /// </summary>
   /// <param name="v">Vehiculo eliminado</param>
   protected void raise_onDeleteCar(Vehicle v)
   {
      // The local copy keeps the null check and the call on the same handler list if a handler
      // unsubscribes in between.
      DeleteCarHandle handler = onDeleteCar;
      if (handler != null)
         handler(v);
   }

   //Metodos
   /// <summary>
   /// Mover el vehiculo
   /// </summary>
   /// <param name="v">Vehiculo a mover</param>
   /// <param name="incT">Desplazamiento</param>
   private void moveVehicle(Vehicle v, double incT)
   {
      Point posOld, posNew;
      PointF pf;

      pf = v.getPosition();      
      // Cell before the move. A vehicle whose previous column was negative is neither stamped nor
      // queued for removal this step.
      posOld = this.getPosiRoadSpaceFromRealPosi(pf);
      v.move(incT);
      countStep++;

      pf = v.getPosition();
      if (posOld.X >= 0)
      {
         posNew = this.getPosiRoadSpaceFromRealPosi(pf);
         // A front row past the last row means the vehicle left the road: it is queued for removal
         // and not stamped.
         if (posNew.Y < roadPositionTmp.GetLength(0))
            putVehicleOnRoadTexel(v, posNew, roadPositionTmp);
         else
         {
            this.vehiclesToRemove.Add(v.getID());
         }
      }
   }

   /// <summary>
   /// Probabilistica de todos los carriles
   /// </summary>
   [System.Runtime.CompilerServices.IndexerName("ProbabilityTrack")]
   public float this[int index]
   {
      // index must be below the lane count given to create, or below 3 before create runs.
      get
      {
         return this.probTracks[index];
      }

      set
      {
         this.probTracks[index] = value;
      }
   }

  
   /// <summary>
   /// Longitud de la carretera
   /// </summary>
   public double LenghRoad
   {
      get
      {
         return this.lengthTrack;
      }
   }

   /// <summary>
   /// Ancho de la carretera
   /// </summary>
   public double WidthRoad
   {
      get
      {
         return this.widthTrack * this.numTracks;
      }
   }

   /// <summary>
   /// Ancho de un carril de la carretera
   /// </summary>
   public double WidthTrack
   {
      get
      {
         return this.widthTrack;
      }
   }

   /// <summary>
   /// Cantidad de vehiculos
   /// </summary>
   public int VehicleCount
   {
      get
      {
         return this.vehicles.Count;
      }
   }

   /// <summary>
   /// Constructor por defecto
   /// </summary>
   public Road()
   {
      this.countStep = 0;
      this.time = 0;
      this.oldTime = 0;
      this.countVehicles = 0;

      // Three lanes at entry probability 0.5 until create sizes the array to the lane count.
      this.probTracks = new float[3];
      this.probTracks[0] = 0.5f;
      this.probTracks[1] = 0.5f;
      this.probTracks[2] = 0.5f;
   }

   /// <summary>
   /// Liberar recursos
   /// </summary>
   private void destroy()
   {

   }

   /// <summary>
   /// Determina el coche que contiene a un punto
   /// </summary>
   /// <param name="ptWorld">Punto del mundo</param>
   /// <returns>Coche en la posicion, o null si no hay nada</returns>
   public Vehicle findCarPosition(Point ptWorld)
   {
      Vehicle vi, vn;
      vn = null;
      vi = null;
      // The loop does not stop at a match, so with overlapping vehicles the last one in list order
      // wins.
      for (int i = 0; i < vehicles.Count; i++)
      {
         vn = (Vehicle)vehicles[i];
         if (vn != null)
         {
            PointF pt = ptWorld;
            if (vn.isInside(pt))
            {
               vi = vn;
            }
         }
      }
      return vi;
   }

   /// <summary>
   /// Busca una posicion del coordenada del mundo a partir de un carril
   /// </summary>
   /// <param name="iTrack">Indice del carril</param>
   /// <returns>Posicion en X</returns>
   public double TrackToX(int iTrack)
   {
      double x;

      // Left edge of the lane plus 2 metres. Example: widthTrack 4 and iTrack 1 give x = 6.
      x = (this.widthTrack * iTrack) + 2;

      return x;
   }

   /// <summary>
   /// Vehiculos no seleccionados
   /// </summary>
   public void deselect()
   {
      Vehicle v = null;
      for (int i = 0; i < this.vehicles.Count; i++)
      {
         v = (Vehicle)this.vehicles[i];
         v.Selected = false;
      }
   }

   /// <summary>
   /// Crear Road
   /// </summary>
   /// <param name="nTracks">Numero de carriles</param>
   /// <param name="trackLenght">Longitud de los carriles (total)</param>
   /// <param name="trackWidth">Ancho de los carriles</param>
   public void create(int nTracks, double trackLenght, double trackWidth)
   {
      this.numTracks = nTracks;
      this.lengthTrack = trackLenght;
      this.widthTrack = trackWidth;
      //Una probabilidad por carril: los carriles de mas empiezan en 0.5
      int oldTracks = this.probTracks.Length;
      // The array only grows: with fewer lanes than before, the extra probabilities stay but
      // generateCarAlea reads only the first numTracks.
      Array.Resize(ref this.probTracks, Math.Max(oldTracks, nTracks));
      for (int t = oldTracks; t < nTracks; t++)
         this.probTracks[t] = 0.5f;

      // Rows are metres along the road, columns metres across all lanes. Example: 3 lanes of 4 m
      // over 500 m give 500 x 12.
      this.roadPosition = new int[(int)(trackLenght / Module1.fx),
         (int)(nTracks * trackWidth / Module1.fx)];
      this.roadPositionTmp = new int[(int)(trackLenght / Module1.fx),
         (int)(nTracks * trackWidth / Module1.fx)];
      this.vehicles = new ArrayList();
      this.vehiclesToRemove = new ArrayList();
      //Primero se limpian todos los metros
      for (int j=0; j< (int)(nTracks * trackWidth / Module1.fx); j++)
         for (int i = 0; i < (int)(trackLenght / Module1.fx); i++)
         {
            this.roadPosition[i, j] = -1;
         }

      // Centre column of each lane is texelCenter + lane * width. With width 4 these are 2, 6 and
      // 10.
      int texelCenter = (int)(trackWidth/Module1.fx/2.0);
      for (int ntrack = 0; ntrack < nTracks; ntrack++)
      {
         int p0 = (int)(texelCenter + ntrack * trackWidth / Module1.fx);
         for (int i = 0; i < (int)(trackLenght / Module1.fx); i++)
         {
            this.roadPosition[i, p0] = -4;
         }
      }
      // Must come after the fields above are set, since cleanRoad reads widthTrack and numTracks.
      cleanRoad(roadPositionTmp);
   }

   public void cleanRoad(int[,] road)
   {
      // Resets every cell to free and redraws the lane centre marks, the same state create builds.
      for (int j = 0; j < road.GetLength(1); j++)
         for (int i = 0; i < road.GetLength(0); i++)
         {
            road[i, j] = -1;
         }
      int texelCenter = (int)(this.widthTrack / Module1.fx / 2.0);
      for (int ntrack = 0; ntrack < this.numTracks; ntrack++)
      {
         int p0 = (int)(texelCenter + ntrack * widthTrack / Module1.fx);
         for (int i = 0; i < road.GetLength(0); i++)
         {
            road[i, p0] = -4;
         }
      }
   }
   /// <summary>
   /// roadDest must be at least as large as roadSource in both dimensions.
   /// </summary>
   public void copyRoad(int[,] roadDest, int[,] roadSource)
   {
      for (int j = 0; j < roadSource.GetLength(1); j++)
         for (int i = 0; i < roadSource.GetLength(0); i++)
         {
            roadDest[i, j] = roadSource[i, j];
         }
   }

   /// <summary>
   /// Pinta la carretera completa
   /// </summary>
   /// <param name="dc">Area de dibujo</param>
   public void draw(Graphics dc)
   {
      Pen penRoad = null;
      int i, x;
      Vehicle v = null;

      // Width 0 draws a one-pixel line whatever the transform of dc.
      penRoad = new Pen(Brushes.White, 0.0f);
      float heightVisibleArea = dc.VisibleClipBounds.Height;

      x = (int)(0 * widthTrack);
      // Outer border of all lanes; the inner lane borders are drawn dashed below.
      dc.DrawRectangle(penRoad, x, 0, (int)(widthTrack*numTracks), (int)lengthTrack);

      //Resto de carriles
      penRoad.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      penRoad.DashOffset = 10;
      for (i = 1; i < numTracks; i++)
      {
         x= (int)(i * widthTrack);
         dc.DrawLine(penRoad, x, 0, x, (int)lengthTrack);
      }
      //dibujar los coches
      for (i=0; i < this.vehicles.Count; i++)
      {
         v = (Vehicle)this.vehicles[i];
         if (v != null)
            v.draw(dc);
      }
      penRoad.Dispose();
   }

   /// <summary>
   /// Inserta un vehiculo New y le asigna el id
   /// </summary>
   /// <param name="v"></param>
   public void insert(Vehicle v)
   {
      Point posVehicle;
      // Must run before stamping, since the footprint is sized from the texel counts it sets.
      this.calculateSpaceVehicle(v);
      PointF pt = v.getPosition();
      this.vehicles.Add(v);
      v.setID(this.countVehicles);
      posVehicle = getPosiRoadSpaceFromRealPosi(pt);
      // Stamped straight into roadPosition so searches see it before the next moveVehicles
      // rebuilds the grid.
      putVehicleOnRoadTexel(v, posVehicle, roadPosition);

      this.countVehicles++;
   }

   /// <summary>
   /// Eliminina un vehiculo
   /// </summary>
   /// <param name="id">Identificador</param>
   public void removeVehicle(int id)
   {
      Vehicle v = null;
      int i;
      bool fin = true;
      // Stops at the first match; an unknown id does nothing. Texels are not cleared here, so the
      // id can stay in roadPosition until the next moveVehicles.
      for (i = 0; i < this.vehicles.Count && fin; i++)
      {
         v = (Vehicle)this.vehicles[i];
         if (v.getID() == id)
         {
            this.vehicles.RemoveAt(i);
            // The event is raised before Dispose, so handlers still get an undisposed vehicle.
            this.raise_onDeleteCar(v);
            v.Dispose();
            fin = false;
         }
      }
   }

   /// <summary>
   /// Recupera el vehiculo por el identificador
   /// </summary>
   /// <param name="id">Identificador</param>
   /// <returns>Vehiculo</returns>
   public Vehicle getVehicle(int id)
   {
      Vehicle v, vi;
      int i;
      v = null;
      for (i = 0; i < this.vehicles.Count; i++)
      {
         v = (Vehicle)this.vehicles[i];
         if (v.getID() == id)
            break;
      }

      // Reaching the end means no match, and null is returned.
      if (i == this.vehicles.Count)
         vi = null;
      else
         vi = v;
      return vi;
   }
   
   /// <summary>
   /// Devuelve un vehiculo de forma aleatoria
   /// </summary>
   /// <returns></returns>
   public Vehicle getRandomVehicle()
   {
      Vehicle v = null;
      Random rnd = null;
      rnd = new Random();
      // With no vehicles Next(0) returns 0 and the list indexer throws, so the road must hold at
      // least one vehicle.
      int rndNumber = rnd.Next(this.vehicles.Count);
      v = (Vehicle)this.vehicles[rndNumber];
      return v;

   }
   
   /************ Movimiento de vehiculos ***********************/
   /// <summary>
   /// Mueve todos los vehiculos
   /// </summary>
   public void moveVehicles(double incT)
   {
      int i;
      Vehicle v = null;
      ArrayList addVehiclesSimulation = null;
      //Primero movemos a los antiguos
      this.time = this.time + incT;
      // Order matters: the next grid is rebuilt from empty and every vehicle is stamped into it
      // while roadPosition still holds the previous step; only then does it replace roadPosition.
      cleanRoad(this.roadPositionTmp);
      for (i = 0; i < this.vehicles.Count; i++)
      {
         v = (Vehicle)this.vehicles[i];
         moveVehicle(v, incT);
      }
      copyRoad(this.roadPosition, this.roadPositionTmp);
      // Removal runs after the copy, so ids of vehicles that left the road are already absent from
      // the new grid.
      for (i = 0; i < this.vehiclesToRemove.Count; i++)
      {
         int idVehicle = (int)this.vehiclesToRemove[i];
         removeVehicle(idVehicle);
      }
      this.vehiclesToRemove.Clear();


      //Si el tiempo lo indica generamos aleatoriamente los vehiculos nuevos
      if (Math.Abs(this.time - this.oldTime) >= 0.25)
      {
         this.oldTime = this.time;
         addVehiclesSimulation = generateCarAlea(this.probTracks);
         if (addVehiclesSimulation != null)
            for (i = 0; i < addVehiclesSimulation.Count; i++)
            {
               this.insert((Vehicle)addVehiclesSimulation[i]);
            }
      }
   }

   /// <summary>
   /// Genera aleatoriamente los vehiculos nuevos al principio de cada carril
   /// </summary>
   /// <param name="probTracks">Probabilidad de entrada de un vehiculo en cada carril</param>
   /// <returns>Vehiculos nuevos, o null si no hay ninguno</returns>
   public unsafe ArrayList generateCarAlea(float[] probTracks)
   {
      ArrayList newVehicles = null;
      Vehicle v = null;
      Random rnd = new Random();
      int idVehicle;
      for (int i = 0; i < this.numTracks; i++)
      {
         if (rnd.NextDouble() < probTracks[i])
         {
            v = new Vehicle();
            v.setPosition(TrackToX(i), v.getLength());
            // Forward speed drawn in [25, 38).
            v.setVelocity(new PointF(0, (float)(25 + rnd.NextDouble() * 13)));
            //Solo si la entrada del carril esta libre hasta la distancia de frenado
            this.areThereVehicleAt(-1, v.getLength() + v.distanceBraking() + securityDistance, v.getWidth(),
               new PointF((float)TrackToX(i), 0), &idVehicle);
            // -1 means the entry area is empty; the id -1 passed above excludes no vehicle from
            // the search.
            if (idVehicle == -1)
            {
               if (newVehicles == null)
                  newVehicles = new ArrayList();
               newVehicles.Add(v);
            }
         }
      }
      // null, not an empty list, when no lane produced a vehicle.
      return newVehicles;
   }

   public Point findVehicleSpaceRoad(Vehicle v)
   {
      Point pi;
      int i, j;
      bool fin = true;
      pi = new Point();

      pi.X = -1;
      pi.Y = -1;
      // Row-major scan. Returns the first texel found as (column, row), or (-1, -1) if the id is
      // not on the grid.
      for (i = 0; i < this.roadPosition.GetLength(0) && fin; i++)
         for (j = 0; j < this.roadPosition.GetLength(1) && fin; j++)
         {
            if (this.roadPosition[i, j] == v.getID())
            {
               pi.X = j;
               pi.Y = i;
               fin = false;
            }
         }
      return pi;
   }
   public Point getPosiRoadSpaceFromRealPosi(PointF posiVehicle)
   {
      Point pt;

      pt = new Point();
      // The cast truncates toward zero: 3.9 gives 3 and -0.5 gives 0, so small negative
      // coordinates land in row or column 0.
      pt.Y = (int)(posiVehicle.Y / Module1.fx);
      pt.X = (int)(posiVehicle.X / Module1.fx);

      return pt;
   }
  
   public void calculateSpaceVehicle(Vehicle v)
   {
      double lg;
      /// Calculamos cuanto ocupa el vehiculo en los texel. Por defecto una unidad.
      lg = v.getLength() / Module1.fx;
      // Truncated: a length of 4.7 m covers 4 texels, and anything under fx covers none, so that
      // vehicle is never stamped.
      v.numTexelSpaceByVehicleLength = (int)lg;
      lg = v.getWidth() / Module1.fx;
      v.numTexelSpaceByVehicleWidth = (int)lg;
   }
   /// <summary>
   /// Guardar el vehiculo en la carretera
   /// </summary>
   /// <param name="v">Vehiculo</param>
   /// <param name="road">Carretera</param>
   public void putVehicleOnRoadTexel(Vehicle v, Point roadPosi, int[,] road)
   {
      int i, j;
      int posX, posY;
      Vehicle vehInSpace = null;

      //Colocar el vehiculo sobre las celdas en la carretera
      //Inicio con el lateral del vehiculo
      //Se empieza por  el lateral
      for (i = 0; i < v.numTexelSpaceByVehicleLength; i++)
      {
         for (j = 0; j < v.numTexelSpaceByVehicleWidth; j++)
         {
            // The footprint runs to higher columns and lower rows, so roadPosi is the front-left
            // texel of the vehicle.
            posX = roadPosi.X + j;
            posY = roadPosi.Y - i;
            if (posX >= 0 && posX < road.GetLength(1)
             && posY < road.GetLength(0))
            {
               // An occupied cell marks both vehicles as in an accident and keeps the earlier id
               // in the cell.
               if (road[posY, posX] >= 0)
               {
                  vehInSpace = getVehicle(road[posY, posX]);
                  vehInSpace.setAccident();
                  v.setAccident();
               }
               else
                  road[posY, posX] = v.getID();
            }
         }
      }
   }
   public void removeVehicleOnRoadTexel(Vehicle v, Point roadPosi)
   {
      int i, j;
      int posX, posY;

      //Eliminar el vehiculo de las celdas en la carretera
      //Inicio con el lateral del vehiculo
      //Se empieza por  el lateral
      for (i = 0; i < v.numTexelSpaceByVehicleLength; i++)
      {
         for (j = 0; j < v.numTexelSpaceByVehicleWidth; j++)
         {
            posX = roadPosi.X + j;
            posY = roadPosi.Y - i;
            // Clears roadPosition only, and throws if any footprint cell holds no vehicle id.
            // Bounds are not checked.
            if (this.roadPosition[posY, posX] >= 0)
            {
               roadPosition[posY, posX] = -1;         
            }
            else
            {
               throw new Exception("Error. se esta borrando una zona que no se necesitaba");
            }
         }
      }
   }
   /// <summary>
   /// Define lo que hay en la posicion
   /// </summary>
   /// <param name="pointReal"></param>
   /// <returns></returns>
   public int getMarkRoad(PointF pointReal)
   {
      int m;
      Point pt;
      pt = getPosiRoadSpaceFromRealPosi(pointReal);
      // Returns -1, -4 or a vehicle id; the point must fall inside the grid.
      m = this.roadPosition[pt.Y, pt.X];
      return m;
   }
   /// <summary>
   /// Encuentra un vehiculo donde se le especifique.
   /// </summary>
   /// <param name="idVehicle">Id del vehiculo que envia la peticion</param>
   /// <param name="metersVision">Distancia de vision en metros</param>
   /// <param name="metersAmplitude">Amplitud de vision en metros</param>
   /// <param name="position">Posicion actual del vehiculo</param>
   /// <param name="pIdVehicle">Identificador del vehiculo encontrado. Salida</param>
   /// <returns>Distancia en metros. Par el caso del vasallo 
   /// esto no es util.</returns>
   public unsafe double areThereVehicleAt(int idVehicle, double metersVision, double metersAmplitude, PointF position,
                                          int* pIdVehicle)
   {
      int i, j, idCarEnc;
      double minDist, distTmp;
      bool encontrado = true;
      Point posRoad = new Point();
      int numIncWidthTexel, numIncHeightTexel;
      posRoad = this.getPosiRoadSpaceFromRealPosi(position);
      numIncHeightTexel = (int)(metersVision / Module1.fx);
      numIncWidthTexel = (int)(metersAmplitude / Module1.fx);
      *pIdVehicle = -1;
      minDist = maxDistanceVehicleFront;
      // Scans forward from the caller's row, row by row and left to right, and stops at the first
      // cell held by another vehicle, so the result is the nearest such row. Without a hit it
      // returns maxDistanceVehicleFront and *pIdVehicle stays -1.
      for (i = posRoad.Y; i < posRoad.Y + numIncHeightTexel && encontrado; i++)
      {
         for (j = posRoad.X; j < posRoad.X + numIncWidthTexel && encontrado; j++)
         {
            if (i>=0 && j >= 0 && i < this.roadPosition.GetLength(0) && j < this.roadPosition.GetLength(1))
            {
               if (this.roadPosition[i, j] >= 0 && idVehicle != this.roadPosition[i, j])
               {
                  idCarEnc = this.roadPosition[i, j];
                  // Example: a hit at row 57 seen from row 50 gives 7 m.
                  distTmp = (i - posRoad.Y) * Module1.fx;
                  minDist = distTmp;
                  *pIdVehicle = idCarEnc;
                  encontrado = false;
               }
            }

         }
      }
      return minDist;
   }
   /// <summary>
   /// Encuentra el espacio para avanzar por la izquierda por delante
   /// </summary>
   /// <param name="v">Vehiculo que envia la peticion</param>
   /// <param name="distanceToView">Distancia en metros de vision</param>
   /// <param name="pIdVehicle">Devuelve el identificador del vehiculo encontrado (si existe)</param>
   /// <returns></returns>
   public unsafe double getSpaceToAdvanceBeforeLeft(Vehicle v, double distanceToView, int* pIdVehicle)
   {
      int i, j, idCarEnc;
      double minDist, distTmp;
      bool encontrado = true;
      Point posRoad;
      int numIncWidthTexel, numIncHeightTexel;
      int desFront;
      int iX, fX, iY;
      int trackingCarPosition;
      int countMatch;

      PointF pi = v.getPosition();

      posRoad = this.getPosiRoadSpaceFromRealPosi(pi);
      minDist = maxDistanceVehicleFront;
      encontrado = true;
      minDist = 10000000;
      countMatch = 0;
      *pIdVehicle = -1;
      //Find position actual vehicle
      //Intervalo anchura vista
      trackingCarPosition = (int)(pi.X / widthTrack);
      iX = trackingCarPosition - 1;
      // No lane to the left: returns 0 with *pIdVehicle -1.
      if (iX < 0)
      {
         desFront = 0;
         return desFront;
      }
         
      // Column range of the left lane. Example: width 4 and lane 1 give columns 4 to 7.
      iX = (int)(iX * (widthTrack / Module1.fx));
      fX = (int)(iX + (widthTrack / Module1.fx));


      //Intervalo altura vista
      numIncHeightTexel = (int)(distanceToView / Module1.fx);
      // The scan starts at the rear row of the vehicle, so distances are measured from its rear.
      posRoad.Y = posRoad.Y - (int)(v.getLength() / Module1.fx);
      minDist = maxDistanceVehicleFront;
      // Column by column over the whole window, keeping the smallest distance; without a hit the
      // result is maxDistanceVehicleFront.
      for (i = iX; i < fX && encontrado; i++)
      {
         iY = posRoad.Y;
         for (; iY < posRoad.Y + numIncHeightTexel && encontrado; iY++)
         {
            if (iY < this.roadPosition.GetLength(0) && iY >= 0 && i >= 0 && i < this.roadPosition.GetLength(1))
            {
               if (this.roadPosition[iY, i] >= 0)
               {
                  if (encontrado)
                  {
                     //Sacar la distancia de posicion
                     distTmp = (iY - posRoad.Y) * Module1.fx;
                     if (distTmp < minDist)
                     {
                        //Nos quedamos con el mas cercano
                        minDist = distTmp;
                        *pIdVehicle = this.roadPosition[iY, i];

                        countMatch++;
                     }
                  }
               }
            }
         }
      }


      
      return minDist;
   }
   /// <summary>
   /// Encuentra la siguiente posicion hacia atras a la izquierda para colocarse.
   /// </summary>
   /// <param name="v">Vehiculo que envia la peticion</param>
   /// <param name="distanceToView">Distancia en metros de vision</param>
   /// <param name="pIdVehicle">Devuelve el identificador del vehiculo encontrado (si existe)</param>
   /// <returns></returns>
   public unsafe double getSpaceToAdvanceBehindLeft(Vehicle v, double distanceToView, int* pIdVehicle)
   {
      int i, j, idCarEnc;
      double minDist, distTmp;
      bool encontrado = true;
      Point posRoad;
      int numIncWidthTexel, numIncHeightTexel;
      int desFront;
      int iX, fX, iY;
      int trackingCarPosition;
      int countMatch;
      PointF pi = v.getPosition();

      posRoad = this.getPosiRoadSpaceFromRealPosi(pi);
      minDist = maxDistanceVehicleFront;
      encontrado = true;
      minDist = double.MaxValue;
      countMatch = 0;
      *pIdVehicle = -1;
      //Find position actual vehicle
      //Intervalo anchura vista
      trackingCarPosition = (int)(pi.X/widthTrack);
      iX = trackingCarPosition - 1;
      // No lane to the left: returns 0 with *pIdVehicle -1.
      if ( iX < 0)
      {
         desFront = 0;
         return desFront;
      }

      iX = (int)(iX * (widthTrack / Module1.fx));
      fX = (int)(iX +(widthTrack/Module1.fx));
     
      

      //Intervalo altura vista
      numIncHeightTexel = (int)(distanceToView / Module1.fx);
      minDist = maxDistanceVehicleFront;
      // Backwards from the vehicle's own row over numIncHeightTexel + 1 rows, measuring from that
      // row, not from the rear. Without a hit the result is maxDistanceVehicleFront.
      for (iY = posRoad.Y; iY >= posRoad.Y-numIncHeightTexel && encontrado; iY--)
      {
         for (i = iX; i < fX && encontrado; i++)
         {
            if (iY < this.roadPosition.GetLength(0) && iY >= 0 && i >= 0 && i < this.roadPosition.GetLength(1))
            {
               if (this.roadPosition[iY, i] >= 0)
               {
                  if (encontrado)
                  {
                     //Sacar la distancia de posicion
                     distTmp = (posRoad.Y -iY) * Module1.fx;
                     // Strict less keeps the first hit, which in this row order is the nearest.
                     if (distTmp < minDist)
                     {
                        //Nos quedamos con el mas cercano
                        minDist = distTmp;
                        *pIdVehicle = this.roadPosition[iY, i];

                        countMatch++;
                     }
                  }
               }
            }
         }
      }
      return minDist;                     
   }
      /// <summary>
   /// Encuentra el espacio para avanzar por la derecha por delante
   /// </summary>
   /// <param name="v">Vehiculo que envia la peticion</param>
   /// <param name="distanceToView">Distancia en metros de vision</param>
   /// <param name="pIdVehicle">Devuelve el identificador del vehiculo encontrado (si existe)</param>
   /// <returns></returns>
   public unsafe double getSpaceToAdvanceBeforeRight(Vehicle v, double distanceToView, int* pIdVehicle)
   {
      int i, j, idCarEnc;
      double minDist, distTmp;
      bool encontrado = true;
      Point posRoad;
      int numIncWidthTexel, numIncHeightTexel;
      int desFront;
      int iX, fX, iY;
      int trackingCarPosition;
      int countMatch;

      PointF pi = v.getPosition();

      posRoad = this.getPosiRoadSpaceFromRealPosi(pi);
      minDist = maxDistanceVehicleFront;
      encontrado = true;
      minDist = 10000000;
      countMatch = 0;
      *pIdVehicle = -1                ;
      //Find position actual vehicle
      //Intervalo anchura vista
      trackingCarPosition = (int)(pi.X / widthTrack);
      iX = trackingCarPosition + 1;
      // No lane to the right: returns 0 with *pIdVehicle -1.
      if (iX >= numTracks)
      {
         desFront = 0;
         return desFront;
      }

      iX = (int)(iX * (widthTrack / Module1.fx));
      fX = (int)(iX + (widthTrack / Module1.fx));


      //Intervalo altura vista
      numIncHeightTexel = (int)(distanceToView / Module1.fx);
      // Same window as on the left, starting at the rear row.
      posRoad.Y = posRoad.Y - (int)(v.getLength() / Module1.fx);
      minDist = maxDistanceVehicleFront;
      for (i = iX; i < fX && encontrado; i++)
      {
         iY = posRoad.Y;
         for (; iY < posRoad.Y + numIncHeightTexel && encontrado; iY++)
         {
            if (iY < this.roadPosition.GetLength(0) && iY >= 0 && i >= 0 && i < this.roadPosition.GetLength(1))
            {
               if (this.roadPosition[iY, i] >= 0)
               {
                  if (encontrado)
                  {
                     //Sacar la distancia de posicion
                     distTmp = (iY - posRoad.Y) * Module1.fx;
                     if (distTmp < minDist)
                     {
                        //Nos quedamos con el mas cercano
                        minDist = distTmp;
                        *pIdVehicle = this.roadPosition[iY, i];                        

                     }
                  }
               }
            }
         }
      }



      return minDist;
   }
   /// <summary>
   /// Encuentra la siguiente posicion hacia atras a la derecha para colocarse.
   /// </summary>
   /// <param name="v">Vehiculo que envia la peticion</param>
   /// <param name="distanceToView">Distancia en metros de vision</param>
   /// <param name="pIdVehicle">Devuelve el identificador del vehiculo encontrado (si existe)</param>
   /// <returns></returns>
   public unsafe double getSpaceToAdvanceBehindRight(Vehicle v, double distanceToView, int* pIdVehicle)
   {
      int i, j, idCarEnc;
      double minDist, distTmp;
      bool encontrado = true;
      Point posRoad;
      int numIncWidthTexel, numIncHeightTexel;
      int desFront;
      int iX, fX, iY;
      int trackingCarPosition;
      int countMatch;
      PointF pi = v.getPosition();

      posRoad = this.getPosiRoadSpaceFromRealPosi(pi);
      minDist = maxDistanceVehicleFront;
      encontrado = true;
      minDist = double.MaxValue;
      countMatch = 0;
      *pIdVehicle = -1;
      //Find position actual vehicle
      //Intervalo anchura vista
      trackingCarPosition = (int)(pi.X / widthTrack);
      iX = trackingCarPosition + 1;
      // No lane to the right: returns 0 with *pIdVehicle -1.
      if (iX >= numTracks)
      {
         desFront = 0;
         return desFront;
      }

      iX = (int)(iX * (widthTrack / Module1.fx));
      fX = (int)(iX + (widthTrack / Module1.fx));



      //Intervalo altura vista
      numIncHeightTexel = (int)(distanceToView / Module1.fx);
      minDist = maxDistanceVehicleFront;
      // Backwards from the vehicle's own row, as in getSpaceToAdvanceBehindLeft.
      for (iY = posRoad.Y; iY >= posRoad.Y - numIncHeightTexel && encontrado; iY--)
      {
         for (i = iX; i < fX && encontrado; i++)
         {
            if (iY < this.roadPosition.GetLength(0) && iY >= 0 && i >= 0 && i < this.roadPosition.GetLength(1))
            {
               if (this.roadPosition[iY, i] >= 0)
               {
                  if (encontrado)
                  {
                     //Sacar la distancia de posicion
                     distTmp = (posRoad.Y - iY) * Module1.fx;
                     if (distTmp < minDist)
                     {
                        //Nos quedamos con el mas cercano
                        minDist = distTmp;
                        *pIdVehicle = this.roadPosition[iY, i];                        
                     }
                  }
               }
            }
         }
      }
      return minDist;
   }
   /// <summary>
   /// Distancia euclidea al centro del carril
   /// </summary>
   /// <param name="v">Vehiculo</param>
   /// <param name="nTrack">Numero del carril</param>
   public double getDistToTrack(Vehicle v, int nTrack)
   {
      double d;
      PointF pi;
      double centerTrack;
      pi = v.getPosition();

      // Example: width 4 and nTrack 1 put the centre at 6; x = 5 gives 1.
      centerTrack = (nTrack * widthTrack) + widthTrack / 2.0;
      d = Math.Abs(pi.X - centerTrack);

      return d;
   }
   /// <summary>
   /// Esto es un metodo de depuracion para asegurar que el vehiculo ya no esta en la carretera
   /// </summary>
   /// <param name="road">Carretera</param>
   /// <param name="idVehicle">Identificativo</param>
   /// <returns></returns>
   public bool findVehicleInRoad(int[,] road, int idVehicle)
   {
      int i, j;
      bool enc = false;
      // Scans the whole grid without stopping at the first match.
      for (i = 0; i < road.GetLength(0); i++)
         for (j = 0; j < road.GetLength(1); j++)
         {
            if (road[i, j] == idVehicle)
            {
               enc = true;
            }
         }
      return enc;
   }
   
   #region liberacion de recursos

   public void Dispose() /*Implements IDisposable.Dispose*/
   {
      // Llamar a Dispose(true) para liberar recursos 
      Dispose(true);

      // El objeto se ha limpiado, por lo tanto, ya no necesitará ser
      // finalizado.
      GC.SuppressFinalize(this);
   }

   protected virtual void Dispose(bool disposing)
   {
      // Si disposing es igual a true, la limpieza deberá hacerse sobre
      // todos los recursos administrados a los que hace referencia esta
      // instancia de la clase.

      // Aquí debe colocarse el código para liberar recursos.
      if (disposing)
      {
         // destroy has an empty body, so this frees nothing.
         destroy();
      }
   }

  
   #endregion
}
