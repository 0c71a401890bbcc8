using System;
using System.Runtime.InteropServices;

/// <summary>
/// Funciones y constantes comunes a toda la aplicación.
/// </summary>
public static class Module1
{
   /// <summary>
   /// Tamaño de un texel de la carretera en metros
   /// </summary>
   public const double fx = 1;

   /// <summary>
   /// Milisegundos transcurridos desde el arranque del sistema
   /// </summary>
   public static uint GetTickCount()
   {
      // The cast to uint keeps the count unsigned after it passes int.MaxValue.
      return (uint)Environment.TickCount;
   }

   /// <summary>
   /// Libera la memoria de un nodo
   /// </summary>
   /// <param name="pNode">Nodo a liberar</param>
   public static unsafe void delete(Node* pNode)
   {
      // pNode must come from Marshal.AllocHGlobal.
      Marshal.FreeHGlobal((IntPtr)pNode);
   }
}
