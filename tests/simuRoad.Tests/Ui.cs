using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Ayudas de las pruebas: llegan a los miembros de Form1 y de sus controles como los tiene el programa.
/// </summary>
static class Ui
{
    const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Las imágenes se cargan del directorio de trabajo, como junto al exe.
    /// </summary>
    public static void useExeFolder()
    {
        // Relative image names resolve against this directory.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
    }

    public static T get<T>(object o, string name)
    {
        // GetField returns null for an unknown name, which surfaces here as a
        // NullReferenceException.
        return (T)o.GetType().GetField(name, all).GetValue(o);
    }

    /// <summary>
    /// Lanza un evento de un control por su método On...
    /// </summary>
    public static void raise(object control, string method, EventArgs e)
    {
        // Calls the protected handler so events fire without real input. Exceptions come wrapped
        // in TargetInvocationException.
        control.GetType().GetMethod(method, all).Invoke(control, new object[] { e });
    }

    public static void click(Form form, string button)
    {
        get<Button>(form, button).PerformClick();
    }

    /// <summary>
    /// Pinta un control en un bitmap por su evento Paint
    /// </summary>
    public static Bitmap paint(Control c)
    {
        Bitmap bm = new Bitmap(c.ClientRectangle.Width, c.ClientRectangle.Height);
        using (Graphics g = Graphics.FromImage(bm))
        {
            raise(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle));
        }
        return bm;
    }

    /// <summary>
    /// Punto del panel de simulación que corresponde a un punto de la carretera (metros)
    /// </summary>
    public static Point toPanel(Panel panel, double x, double y)
    {
        // The panel height spans 200 m. X is measured from the panel center and Y is flipped, so
        // with height 400, y 100 lands at pixel 200.
        double metersToPixels = panel.ClientRectangle.Height / 200.0;
        return new Point((int)(panel.ClientRectangle.Width / 2.0 + x * metersToPixels), (int)((200 - y) * metersToPixels));
    }

    /// <summary>
    /// Hace click sobre el centro de un coche
    /// </summary>
    public static void clickOnCar(Form form, Vehicle v)
    {
        Panel panel = get<Panel>(form, "panelSimulation");
        // The car center: half the 2 m width to the right, half the 4 m length back from the
        // front.
        Point p = toPanel(panel, v.getPosition().X + 1, v.getPosition().Y - 2);
        raise(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
    }
}
