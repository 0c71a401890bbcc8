/// <summary>
/// Nodo de las listas del buscador de caminos: una casilla (i, j), su coste f y el nodo del que se llega.
/// </summary>
public unsafe struct Node
{
   private int i, j, f;
   public Node* pNodeBack;

   public int getF() { return f; }
   public int getI() { return i; }
   public int getJ() { return j; }

   /// <summary>
   /// Dos nodos son iguales si estan en la misma casilla
   /// </summary>
   public static bool operator ==(Node a, Node b)
   {
      // Only the cell is compared; f and pNodeBack are ignored, so nodes with different costs
      // count as equal.
      return a.i == b.i && a.j == b.j;
   }

   public static bool operator !=(Node a, Node b)
   {
      return !(a == b);
   }
}
