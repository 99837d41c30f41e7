/*
 * Lays out a grid of rows by cols cells centred on the element's position and converts between
 * cells and positions. It turns touches into cell events: onCellTouch when a touch begins, and
 * onCellTap when it ends or is cancelled on the same cell it began on. Rows run along x and
 * columns along y throughout.
 */
using UnityEngine;

public class UIGrid : UIElement, UIEventListener {
    public Vector2 size;
    public int cols;
    public int rows;

    public event System.Action<UIGrid, Cell> onCellTouch;
    public event System.Action<UIGrid, Cell> onCellTap;

    private Cell selectedCell;

    public Vector2 cellSize {
        get {
            // Width is split by rows and height by cols, matching GetCellPosition, which places
            // rows along x; size (4,2) with 4 rows and 2 cols gives (1,1) cells.
            return new Vector2 (size.x / rows, size.y / cols);
        }
    }

    private Rect bound {
        get {
            return new Rect (position.x - size.x/2, position.y - size.y/2, size.x, size.y);
        }
    }

    public int order {
        get {
            return depth;
        }
    }

    void OnDrawGizmos ()
    {
        if (show) {
            Gizmos.color = Color.blue;
            for (int x = 0; x<cols; x++) {
                for (int y=0; y<rows; y++) {
                    Gizmos.DrawWireCube (GetCellPosition (new Cell (y, x)), cellSize);
                }
            }
        }
    }

    public Vector3 GetCellPosition(Cell cell){
        // Centres the grid on position: with 4 rows and 2 cols of unit cells, cell (0,0) sits at
        // position plus (-1.5, -0.5).
        Vector3 realPosition = new Vector3((float)cell.row - rows/2f + 0.5f, (float)cell.col- cols/2f + 0.5f, 0);
        return position + Vector3.Scale(realPosition, cellSize);
    }

    public void AddElementInCell(Cell cell, MonoBehaviour element){
        element.transform.parent = transform;
        element.position = GetCellPosition(cell);
    }

    public Cell GetCellIndexByPoint(Vector3 point){
        point = point-position;
        // Inverse of GetCellPosition, truncated toward zero: offset (-1.5,-0.5) in that grid gives
        // (0.5,0.5), so cell (0,0). Points outside the bound yield out-of-range indices.
        return new Cell((int)(point.x/cellSize.x + rows*0.5f),(int)(point.y/cellSize.y + cols*0.5f));
    }

    public struct Cell {
        public int row;
        public int col;
        public Cell(int row, int col){
            this.row = row;
            this.col = col;
        }
        public override bool Equals (object obj)
        {
            // Casting null or a non-Cell throws, which is caught and reported as not equal.
            try	{
                return this == (Cell)obj;
            } catch	{
                return false;
            }
        }
        public override int GetHashCode ()
        {
            return base.GetHashCode ();
        }
        public static bool operator !=(Cell a, Cell b)
        {
            return a.row != b.row || a.col != b.col;
        }
        public static bool operator ==(Cell a, Cell b)
        {
            return a.row == b.row && a.col == b.col;
        }
    }

    public bool Contains (Ray ray)
    {
        // Only the ray origin is tested, and only while the grid is shown.
        return show && bound.Contains (ray.origin);
    }

    public bool SetEvent (UITouch touch)
    {
        switch (touch.phase)
        {
            case TouchPhase.Began:
            selectedCell = GetCellIndexByPoint (touch.ray.origin);
            if (onCellTouch != null)
            {
                onCellTouch (this, selectedCell);                
            }
            break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
            Cell tapedCell = GetCellIndexByPoint (touch.ray.origin);
            if (tapedCell == selectedCell)
            {
                if (onCellTap != null)
                {
                    onCellTap (this, tapedCell);
                }
            }
            break;
            case TouchPhase.Moved:
            case TouchPhase.Stationary:
            break;
        }
        // Every touch phase reports the event as handled.
        return true;
    }
}
