/*
 * Draws an A*-style grid search on a 10 by 8 grid held in m_space, where populateSpace marks cells
 * with 1. Node pointers are stored as ints in an open list and a closed list. getBestNode moves
 * the lowest-F node from the open list to the closed list. heuristStimate scores cells by
 * Manhattan distance to the target set in m_iTarget and m_jTarget. draw paints the grid, the
 * marked cells, both lists and the path found by following back links from m_pPathFound.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


public delegate void StepPathHandler();
unsafe class PathFinder
{
    private int[,] m_space;
    /// <summary>
    /// Holds Node pointers cast to int; each entry must be cast back to Node* before use.
    /// </summary>
    private List<int> m_openList;
    private List<int> m_closeList;
    private Node* m_pPathFound;
    private bool m_bFoundPath;
    private int m_nodeEndId;
    private int m_iTarget;
    private int m_jTarget;
    public event StepPathHandler OnStepPath;
    /// <summary>
    /// The first index is the row, so m_space[3, 2] is row 3, column 2; draw fills these cells in
    /// blue.
    /// </summary>
    void populateSpace()
    {

        m_space[1, 1] = 1;
        m_space[2, 1] = 1;
        m_space[3, 1] = 1;
        m_space[3, 2] = 1;
        m_space[5, 2] = 1;
        m_space[6, 1] = 1;

        m_space[8, 3] = 1;
        m_space[8, 4] = 1;
        m_space[8, 5] = 1;
        m_space[4, 3] = 1;
        m_space[4, 4] = 1;
        m_space[4, 5] = 1;
        m_space[4, 6] = 1;
        m_space[4, 7] = 1;

    }
    /// <summary>
    /// Releases every node on the open list through Module1.delete, empties the list, and resets
    /// the target to (-1, -1) and the found flag.
    /// </summary>
    private void clear()
    {
        Node* pTempNode;

        foreach (int pNode in m_openList)
        {
            pTempNode = (Node*)pNode;
            Module1.delete(pTempNode);

        }

        m_openList.Clear();

        m_iTarget = -1;
        m_jTarget = -1;
        m_bFoundPath = false;
    }
    private void addOpenList(Node* node)
    {
        m_openList.Add((int)node);
    }

    /// <summary>
    /// The open list must not be empty: RemoveAt(0) on an empty list throws. On a tie in F, the
    /// earliest node in the list is kept.
    /// </summary>
    private Node* getBestNode()
    {
        Node* pBestNode = null;
        Node* pTempNode;
        int i = 0;
        int iBest = 0;

        if (m_openList.Count == 1)
        {
            pBestNode = (Node*)m_openList[0];
            iBest = 0;
        }

        foreach (int pNode in m_openList)
        {
            pTempNode = (Node*)pNode;

            if (pBestNode == null)
                pBestNode = pTempNode;

            if (pTempNode ->getF() < pBestNode ->getF())
            {
                pBestNode = pTempNode;
                iBest = i;
            }

            i++;
        }
        // iBest tracks the chosen node's index, so it is removed from the open list and appended
        // to the closed list.
        m_openList.RemoveAt(iBest);
        m_closeList.Add((int)pBestNode);

        return pBestNode;
    }

    /// <summary>
    /// Generate a identifier for each square with the coordinate of the square width the coordinate of the width of the table
    /// </summary>
    private int generateID(int i, int j)
    {
        int id;
        // Row-major numbering: with 8 columns, cell (2, 3) gets 2 * 8 + 3 = 19.
        id = i * m_space.GetLength(1) + j;
        return id;
    }

    private int heuristStimate(int i, int j)
    {
        // Manhattan distance to the target: from (2, 3) to (5, 1) it is 3 + 2 = 5.
        int h;
        h = Math.Abs(i - m_iTarget) + Math.Abs(j - m_jTarget);
        return h;
    }
    private void updateParents(Node* child)
    {
    }
    /// <summary>
    /// Compares nodes by value through Node's == operator and returns the last match in the list,
    /// or null if none.
    /// </summary>
    private Node* checkOnList(List<int> listNodes, Node* nodeCheck)
    {
        Node* pNode, pReturn = null;
        foreach (int pNodeOnList in listNodes)
        {
            pNode = (Node*)pNodeOnList;

            if (*pNode == *nodeCheck)
            {
                pReturn = pNode;
            }
        }
        return pReturn;
    }
    public PathFinder()
    {
        m_space = new int[10, 8];
        m_openList = new List<int>(200);
        m_closeList = new List<int>(200);


        populateSpace();


    }
    public void draw(Graphics g)
    {
        int size = 30;
        Pen pen = null;
        Node* pTempNode = m_pPathFound;
        Node* pNode;
        float x, y;
        float xo, yo;
        RectangleF rect;
        pen = new Pen(Color.Black, 1);


        // The translation stays on the Graphics object, so later drawing with the same g is
        // shifted by (10, 10).
        g.TranslateTransform(10, 10);
        for (int j = 0; j < m_space.GetLength(0); j++)
            for (int i = 0; i < m_space.GetLength(1); i++)
            {
                if (m_space[j, i] == 1)
                {
                    y = (float)j * (float)size;
                    x = (float)i * (float)size;
                    g.FillRectangle(Brushes.Blue, x, y, size, size);
                }
            }
        #region PintarCuadricula
        for (int j = 0; j <= m_space.GetLength(1); j++)
        {
            g.DrawLine(pen, j * size, 0, j * size, m_space.GetLength(0) * size);

        }

        for (int i = 0; i <= m_space.GetLength(0); i++)
        {
            g.DrawLine(pen, 0, i * size, m_space.GetLength(1) * size, i * size);

        }

        #endregion
        #region PintarOpenList
        // Later layers paint over earlier ones: open cells in yellow, closed cells in red, then
        // small green path marks.
        foreach (int pNodeOpen in m_openList)
        {
            pNode = (Node*)pNodeOpen;

            yo = (float)(pNode->getI()) * (float) size;
            xo = (float)(pNode->getJ()) * (float) size;
            g.FillRectangle(Brushes.Yellow, xo, yo, size, size);
        }
        #endregion

        #region PintarCloseList
        foreach (int pNodeClose in m_closeList)
        {
            pNode = (Node*)pNodeClose;

            y = (float)(pNode->getI()) * size;
            x = (float)(pNode->getJ()) * size;
            g.FillRectangle(Brushes.Red, x, y, size, size);
        }
        #endregion

        #region PintarPath
        // Walks back links from the found node until a null pNodeBack, drawing a 5-pixel mark
        // inset in each cell.
        while (pTempNode != null)
        {

                
            y = (float)(pTempNode->getI()) * size;
            x = (float)(pTempNode->getJ()) * size;
            g.FillRectangle(Brushes.Green, x + 5, y + 5, 5, 5);
           

            pTempNode = pTempNode->pNodeBack;

        }
        #endregion
    }

}
