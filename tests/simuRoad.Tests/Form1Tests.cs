/*
 * Drives the main window the way a user would, reaching Form1's buttons, track bars, timer and
 * panel by field name through the Ui reflection helpers. xUnit builds a fresh class instance per
 * test, so each test gets a new, shown Form1, and Dispose disposes it afterwards. Clicks go
 * through PerformClick, while ticks, scrolls, paints and mouse clicks go through the controls'
 * On... methods. Painting is checked by rendering a control into a bitmap and sampling pixels at
 * road points converted with Ui.toPanel, and the results are read back from road, carSelect,
 * isSimulation and the data text boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using simuRoad;
using SpeedometerControl;
using Xunit;

/// <summary>
/// Los trabajos del programa, como los hace el usuario en la ventana principal.
/// </summary>
public class Form1Tests : IDisposable
{
    Form1 form;
    Timer timer;

    public Form1Tests()
    {
        // The current directory is process-wide, which is one reason the assembly disables test
        // parallelization; it must be set before the form is built so the images load from the exe
        // folder.
        Ui.useExeFolder();
        form = new Form1();
        form.Show();
        // The simulation timer is kept so tests can check Enabled and raise ticks by hand instead
        // of waiting for real ones.
        timer = Ui.get<Timer>(form, "timerSimu");
    }

    public void Dispose()
    {
        form.Dispose();
    }

    /// <summary>
    /// Loose thresholds, so any strongly red pixel counts as the speedometer needle.
    /// </summary>
    static bool isRed(Color c) { return c.R > 200 && c.G < 80 && c.B < 80; }

    [Fact]
    public void StartDrawsTheRoadWithIni2Cars()
    {
        // X is the sideways offset from the panel's centre and Y the distance along the road, as
        // Ui.toPanel maps them.
        Assert.Equal(200, form.road.LenghRoad);
        Assert.Equal(12, form.road.WidthRoad);
        Assert.Equal(4, form.road.VehicleCount);
        Assert.Equal(new PointF(10, 50), form.road.getVehicle(0).getPosition());
        Assert.Equal(new PointF(10, 40), form.road.getVehicle(1).getPosition());
        Assert.Equal(new PointF(6, 45), form.road.getVehicle(2).getPosition());
        Assert.Equal(new PointF(6, 20), form.road.getVehicle(3).getPosition());

        Panel panel = Ui.get<Panel>(form, "panelSimulation");
        Bitmap bm = Ui.paint(panel);
        // toPanel scales by panel height / 200, so with a 400-pixel-high panel (2, 100) becomes
        // (width/2 + 4, 200).
        Point pRoad = Ui.toPanel(panel, 2, 100), pCar = Ui.toPanel(panel, 7, 43);
        Color road = bm.GetPixel(pRoad.X, pRoad.Y), car = bm.GetPixel(pCar.X, pCar.Y);
        Assert.True(road.R > 100 && road.R < 160 && road.R == road.G && road.G == road.B, road.ToString());
        // (7, 43) is the point clickOnCar uses for car 2 at (6, 45), so a blue pixel there shows
        // that car was drawn.
        Assert.True(car.B > 200 && car.R < 80, car.ToString());
    }

    [Fact]
    public void StepByStepMovesEachCarByItsSpeed()
    {
        Vehicle v0 = form.road.getVehicle(0);
        Ui.click(form, "buttonStepByStep");
        // One step moves car 0 at speed 27 by a 0.05 step: 50 + 1.35 = 51.35, to three decimals.
        Assert.Equal(50 + 27 * 0.05, v0.getPosition().Y, 3);
        // Parado tras el paso, el panel se vuelve a pintar al taparlo y destaparlo
        Panel panel = Ui.get<Panel>(form, "panelSimulation");
        Point pRoad = Ui.toPanel(panel, 2, 100);
        Color road = Ui.paint(panel).GetPixel(pRoad.X, pRoad.Y);
        Assert.True(road.R > 100 && road.R < 160 && road.R == road.B, road.ToString());
    }

    [Fact]
    public void PlayStartsTheTimerThatStepsTheRoad()
    {
        Vehicle v0 = form.road.getVehicle(0);
        Ui.click(form, "buttonPlay");
        Assert.True(timer.Enabled);
        // Raising OnTick runs one tick at once; it advances only 0.01, so car 0 ends at 50.27 and
        // the timer stays on.
        Ui.raise(timer, "OnTick", EventArgs.Empty);
        Assert.Equal(50 + 27 * 0.01, v0.getPosition().Y, 3);
        Assert.True(timer.Enabled);
    }

    [Fact]
    public void PauseAndStopStopTheTimer()
    {
        foreach (string button in new[] { "buttonPause", "buttonStop" })
        {
            // Play runs first in each round so each button is seen stopping a running timer and
            // clearing isSimulation.
            Ui.click(form, "buttonPlay");
            Ui.click(form, button);
            Assert.False(timer.Enabled);
            Assert.False(form.isSimulation);
        }
    }

    [Fact]
    public void RebootGivesIni5AndReplacesTheSelectedCarThatLeaves()
    {
        Ui.click(form, "buttonPlay");
        // Reboot, pressed while playing, stops the timer and loads a different layout of three
        // cars.
        Ui.click(form, "buttonReboot");
        Assert.False(timer.Enabled);
        Assert.Equal(3, form.road.VehicleCount);
        Assert.Equal(new PointF(0, 10), form.road.getVehicle(0).getPosition());
        Assert.Equal(new PointF(6, 95.49f), form.road.getVehicle(1).getPosition());
        Assert.Equal(new PointF(10, 77.4f), form.road.getVehicle(2).getPosition());

        Ui.clickOnCar(form, form.road.getVehicle(1));
        Assert.Equal(1, form.carSelect.getID());
        // Steps until car 1 has left the road, with a cap of 100 steps so the test cannot hang.
        for (int i = 0; i < 100 && form.carSelect.getID() == 1; i++)
            Ui.click(form, "buttonStepByStep");
        Assert.Null(form.road.getVehicle(1));
        // The selection must move to a car still on the road, stay marked as selected and have its
        // ID shown.
        Assert.Same(form.road.getVehicle(form.carSelect.getID()), form.carSelect);
        Assert.True(form.carSelect.Selected);
        Assert.Equal(form.carSelect.getID().ToString(), Ui.get<TextBox>(form, "tbID").Text);
    }

    [Fact]
    public void ClickOnACarShowsItsData()
    {
        Ui.click(form, "buttonStepByStep");
        Vehicle v = form.road.getVehicle(2);
        Ui.clickOnCar(form, v);
        Assert.Same(v, form.carSelect);
        Assert.True(v.Selected);
        Assert.Equal("2", Ui.get<TextBox>(form, "tbID").Text);
        Assert.Equal(v.getPosition().X.ToString(), Ui.get<TextBox>(form, "tbX").Text);
        Assert.Equal(v.getVelocity().Y.ToString(), Ui.get<TextBox>(form, "tbVy").Text);
        Assert.False(string.IsNullOrEmpty(v.MessageText));
        Assert.Equal(v.MessageText, Ui.get<TextBox>(form, "tbCarMessage").Text);
        // The speedometer shows the km/h speed cast to float.
        Assert.Equal((float)v.getVelocityKm(), Ui.get<SpeedometerControlControl>(form, "speedometerControlControl1").CurrentVelocity);

        // After one tick the Y box must already show the new position.
        Ui.raise(timer, "OnTick", EventArgs.Empty);
        Assert.Equal(v.getPosition().Y.ToString(), Ui.get<TextBox>(form, "tbY").Text);
    }

    [Fact]
    public void EachBarSetsTheProbabilityOfTheLaneBesideIt()
    {
        string[] bars = { "trackBarLeft", "trackBarCentral", "trackBarRight" };
        for (int i = 0; i < 3; i++)
        {
            TrackBar bar = Ui.get<TrackBar>(form, bars[i]);
            // Values 10, 40 and 70 should give road[i] = 0.1, 0.4 and 0.7, bar i feeding lane i.
            bar.Value = 10 + 30 * i;
            Ui.raise(bar, "OnScroll", EventArgs.Empty);
            Assert.Equal(bar.Value / 100f, form.road[i]);
        }
    }

    [Fact]
    public void TheSelectedCarLastToLeaveLeavesNothingSelected()
    {
        // Zero on every bar keeps new cars from entering, so the road can empty.
        foreach (string name in new[] { "trackBarLeft", "trackBarCentral", "trackBarRight" })
        {
            TrackBar bar = Ui.get<TrackBar>(form, name);
            bar.Value = 0;
            Ui.raise(bar, "OnScroll", EventArgs.Empty);
        }
        // Solo queda el coche 3: sin otros coches no hay accidente que lo deje en la carretera
        for (int id = 0; id < 3; id++)
            form.road.removeVehicle(id);
        Ui.clickOnCar(form, form.road.getVehicle(3));
        // Capped at 200 steps; once the selected car leaves as the last one, carSelect must be
        // null.
        for (int i = 0; i < 200 && form.road.VehicleCount > 0; i++)
            Ui.click(form, "buttonStepByStep");
        Assert.Equal(0, form.road.VehicleCount);
        Assert.Null(form.carSelect);
    }

    [Fact]
    public void RebootGivesTheBarsValuesToTheNewRoad()
    {
        TrackBar bar = Ui.get<TrackBar>(form, "trackBarCentral");
        bar.Value = 0;
        Ui.raise(bar, "OnScroll", EventArgs.Empty);
        // Reboot builds a new road, which must take the bar's current value of 0.
        Ui.click(form, "buttonReboot");
        Assert.Equal(0f, form.road[1]);
    }

    [Fact]
    public void SpeedometerNeedleStandsAtTheSpeed()
    {
        SpeedometerControlControl s = Ui.get<SpeedometerControlControl>(form, "speedometerControlControl1");
        s.CurrentVelocity = 45;
        Bitmap bm = Ui.paint(s);
        foreach (float kmh in new float[] { 45, 120 })
        {
            // The needle at v km/h points (190 − v) degrees: 45 gives 145° and 120 gives 70°; the
            // sample lies 0.6 of the radius out, with Y subtracted because screen Y grows
            // downward.
            double angle = Math.PI * (190 - kmh) / 180;
            int x = (int)(s.Origin.X + 0.6 * s.Radio * Math.Cos(angle));
            int y = (int)(s.Origin.Y + s.needleOrigin.Y - 0.6 * s.Radio * Math.Sin(angle));
            // Only the 45 sample may be red; the pixel below is also checked to allow for
            // rounding.
            Assert.Equal(kmh == 45, isRed(bm.GetPixel(x, y)) || isRed(bm.GetPixel(x, y + 1)));
        }
        // Al cambiar de tamaño la esfera se vuelve a dibujar
        bool invalidated = false;
        // Subscribed before resizing so the Invalidated raised by the size change is caught.
        s.Invalidated += (o, e) => invalidated = true;
        s.Size = new Size(300, 200);
        Assert.True(invalidated);
    }
}
