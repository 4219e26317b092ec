/*
 * Pipe-rotation puzzle on a grid of UI cells, each showing a straight or corner piece.
 * RandomizeGrid carves a random path from a cell in the first column to one in the last, gives the
 * path cells linking exits, gives every other cell a random shape, and then turns the path cells
 * out of place. The player turns cells by mouse or gamepad. After each turn, UpdateVisibility
 * traces the pieces connected to the entrance, makes them and their neighbours the only selectable
 * cells, and wins once the trace ends at the exit cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PathPuzzle : BasePuzzle
{                                                                                                                                               
    /// <summary>
    /// One grid cell: its coordinates, its open sides and its two images. Two opposite exits make a
    /// straight piece and two adjacent exits make a corner. Row 0 is the top row, so ExitTop links
    /// to the cell at yPos - 1 and ExitBottom to the cell at yPos + 1.
    /// </summary>
    [Serializable]
    private class GridCell
    {
        private PathPuzzle _hostPuzzle;
        private Image _background;
        private Image _direction;

        public int xPos;
        public int yPos;
        public bool Corner;
        public bool ExitTop;
        public bool ExitRight;
        public bool ExitBottom;
        public bool ExitLeft;
        public bool Visited;
        public bool Connected;

        public GridCell(GameObject cell, int xpos, int ypos, PathPuzzle hostpuzzle)
        {
            _hostPuzzle = hostpuzzle;
            // The cell object needs a child named DirectionSprite with an Image, which shows the
            // piece; the cell's own Image is the background.
            _direction = cell.transform.FindChild("DirectionSprite").GetComponent<Image>();
            _background = cell.GetComponent<Image>();
            xPos = xpos;
            yPos = ypos;
        }

        /// <summary>
        /// Shown cells use the prefab's own background sprite and display their piece; hidden cells
        /// switch to PassiveCellSprite and hide the piece.
        /// </summary>
        public void ShowCell(bool show)
        {
            _direction.enabled = show;
            if (show)
            {
                _background.sprite = _hostPuzzle._activeSprite;
            }
            else
            {
                _background.sprite = _hostPuzzle.PassiveCellSprite;
            }
        }

        /// <summary>
        /// Gives a random shape only to a cell that has no exits yet, so path cells keep the exits
        /// RandomizeGrid set. It then sets the sprite, rotation and Corner to match the exits.
        /// </summary>
        public void DefineShape()
        {
            if (!ExitTop && !ExitLeft && !ExitBottom && !ExitRight)
            {
                //устанавливаем направление выходов ячейки
                var dice = UnityEngine.Random.Range(0, 3);
                if (dice > 0)
                {
                    Corner = true;
                }

                if (!Corner)
                {
                    dice = UnityEngine.Random.Range(0, 2);
                    if (dice == 0)
                    {
                        ExitTop = true;
                        ExitBottom = true;
                    }
                    else
                    {
                        ExitRight = true;
                        ExitLeft = true;
                    }
                }
                else
                {
                    dice = UnityEngine.Random.Range(0, 4);
                    switch (dice)
                    {
                        case 0:
                            ExitTop = true;
                            ExitRight = true;
                            break;
                        case 1:
                            ExitRight = true;
                            ExitBottom = true;
                            break;
                        case 2:
                            ExitBottom = true;
                            ExitLeft = true;
                            break;
                        case 3:
                            ExitLeft = true;
                            ExitTop = true;
                            break;
                    }
                }
            }


            //задаем спрайт и ротацию
            if (ExitTop && ExitBottom)
            {
                Corner = false;
                _direction.sprite = _hostPuzzle.LineSprite;
                return;
            }

            if (ExitLeft && ExitRight)
            {
                Corner = false;
                _direction.sprite = _hostPuzzle.LineSprite;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 90);
                return;
            }

            // Corner rotations: right-bottom is 0 degrees, bottom-left 270, left-top 180 and
            // top-right 90.
            if (ExitRight && ExitBottom)
            {
                Corner = true;
                _direction.sprite = _hostPuzzle.CornerSprite;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 0);
                return;
            }

            if (ExitBottom && ExitLeft)
            {
                Corner = true;
                _direction.sprite = _hostPuzzle.CornerSprite;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 270);
                return;
            }

            if (ExitLeft && ExitTop)
            {
                Corner = true;
                _direction.sprite = _hostPuzzle.CornerSprite;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 180);
                return;
            }

            if (ExitTop && ExitRight)
            {
                Corner = true;
                _direction.sprite = _hostPuzzle.CornerSprite;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 90);
                return;
            }
        }

        /// <summary>
        /// Rotates the piece a quarter turn clockwise, so right becomes bottom, bottom becomes left
        /// and so on, and corners are redrawn through DefineShape. A corner is back where it began
        /// after four turns and a straight piece after two. A cell with no exits is left unchanged.
        /// </summary>
        public void Turn()
        {
            if (ExitTop && ExitBottom)
            {
                ExitTop = false;
                ExitBottom = false;
                ExitRight = true;
                ExitLeft = true;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 90);
                return;
            }

            if (ExitLeft && ExitRight)
            {
                ExitLeft = false;
                ExitRight = false;
                ExitTop = true;
                ExitBottom = true;
                _direction.transform.localRotation = Quaternion.Euler(0, 0, 0);
                return;
            }

            if (ExitRight && ExitBottom)
            {
                ExitRight = false;
                ExitLeft = true;
                DefineShape();
                return;
            }

            if (ExitBottom && ExitLeft)
            {
                ExitBottom = false;
                ExitTop = true;
                DefineShape();
                return;
            }

            if (ExitLeft && ExitTop)
            {
                ExitLeft = false;
                ExitRight = true;
                DefineShape();
                return;
            }

            if (ExitTop && ExitRight)
            {
                ExitTop = false;
                ExitBottom = true;
                DefineShape();
                return;
            }
        }
    }

    public GameObject CellPrefab;

    [Space]
    public RectTransform EntranceObj;
    public RectTransform ExitObj;
    public RectTransform GridTransform;
    public Image Aim;

    [Space]
    public int GridWidth;
    public int GridHeight;
    
    [Tooltip("Минимальное количество шагов прохождения")]
    public int MinPathLength;
    [Tooltip("Максимальное количество шагов прохождения")]
    public int MaxPathLength;
    
    [Tooltip("Ограничивать ли длину пути прохождения? (лучше не использовать слишком маленький интервал)")]
    public bool LimitPathLength = true;

    [Space]
    public Sprite LineSprite;
    public Sprite CornerSprite;
    public Sprite PassiveCellSprite;

    [Tooltip("Чувствительность стика геймпада для перемещения по клеткам")]
    [Space]
    public float StickSensitivity;

    [Space]
    public AudioClip TurnSound;
    public AudioClip MouseOverSound;

    /// <summary>
    /// Indexed [x, y]. _firstCell and _lastCell are the ends of the path in the current layout,
    /// next to the entrance and exit markers.
    /// </summary>
    private GridCell[,] _grid;
    private GridCell _firstCell;
    private GridCell _lastCell;
    
    private GridLayoutGroup _gridGroup;

    /// <summary>
    /// The cell under the aim, which button 0 and the stick act on.
    /// </summary>
    private GridCell _selectedCell;
    /// <summary>
    /// A latch so that a held stick moves only one cell.
    /// </summary>
    private bool _moved;
    private float _xAxis, _yAxis;

    private List<GridCell> _avaliableCells = new List<GridCell>();

    /// <summary>
    /// The AudioSource on this same object, used for the turn and hover sounds.
    /// </summary>
    private AudioSource source;
    private Sprite _activeSprite;

    void Start()
    {
        _activeSprite = CellPrefab.GetComponent<Image>().sprite;
        source = GetComponent<AudioSource>();

        Aim.enabled = false;
        // The path must reach from column 0 to the last column, so it has at least GridWidth cells
        // and at most every cell; the maximum is raised to the minimum so some path can pass.
        MinPathLength = Mathf.Max(MinPathLength, GridWidth);
        // Example: with GridWidth 5 and GridHeight 4, a MinPathLength of 3 and a MaxPathLength of
        // 30 become 5 and 20.
        MaxPathLength = Mathf.Min(Mathf.Max(MaxPathLength, MinPathLength), GridWidth * GridHeight);
        _gridGroup = GridTransform.GetComponent<GridLayoutGroup>();
        GenerateGrid();
        StartPuzzle();
    }

    private void GenerateGrid()
    {
        if (CellPrefab == null)
        {
            Debug.LogWarning("Grid cell prefab is missing!", gameObject);
            return;
        }

        // Cells split the grid rect evenly, so a 600 by 400 grid of 6 by 4 cells gives 100 by 100
        // cells.
        _gridGroup.cellSize = new Vector2(GridTransform.sizeDelta.x / GridWidth, GridTransform.sizeDelta.y / GridHeight);
        _grid = new GridCell[GridWidth, GridHeight];

        // Cells are created row by row with x changing fastest, so _grid[x, y] matches the screen
        // only if the layout fills rows left to right from the top.
        for (var y = 0; y < GridHeight; y++)
        {
            for (var x = 0; x < GridWidth; x++)
            {
                var element = Instantiate(CellPrefab);
                element.transform.SetParent(GridTransform, false);
                _grid[x, y] = new GridCell(element, x, y, this);

                // The prefab needs a PathPuzzleGridElement, which reports pointer events back with
                // these coordinates.
                var gridElement = element.GetComponent<PathPuzzleGridElement>();
                gridElement.xPos = x;
                gridElement.yPos = y;
                gridElement.HostPuzzle = this;
            }
        }
    }

    /// <summary>
    /// Builds a new layout. A random walk starts from a random row in column 0, steps to unvisited
    /// neighbours and backs up from dead ends until it reaches the last column.
    /// </summary>
    private void RandomizeGrid()
    {
        var path = new List<GridCell>();
        var choises = new List<GridCell>();

        //сбрасываем настройки всех ячеек на дефолтные
        for (var y = 0; y < GridHeight; y++)
        {
            for (var x = 0; x < GridWidth; x++)
            {
                // All exits are cleared so that DefineShape gives every cell outside the new path
                // a fresh random shape.
                _grid[x, y].Visited = false;
                _grid[x, y].Corner = false;
                _grid[x, y].ExitBottom = false;
                _grid[x, y].ExitLeft = false;
                _grid[x, y].ExitRight = false;
                _grid[x, y].ExitTop = false;
            }
        }

        var startElement = UnityEngine.Random.Range(0, GridHeight);
        var iteration = 0;

        path.Add(_grid[0, startElement]);             //создаем путь с элментом старта
        _firstCell = _grid[0, startElement];

        while (path[path.Count - 1].xPos < GridWidth - 1) //пока последний элемент не достигнет финиша
        {
            var curCell = path[path.Count - 1];
            curCell.Visited = true;
            choises.Clear();

            //получаем все возможные варианты продолжения пути
            if (curCell.xPos > 0 && !_grid[curCell.xPos - 1, curCell.yPos].Visited)
            {
                choises.Add(_grid[curCell.xPos - 1, curCell.yPos]);
            }
            if (curCell.yPos > 0 && !_grid[curCell.xPos, curCell.yPos - 1].Visited)
            {
                choises.Add(_grid[curCell.xPos, curCell.yPos - 1]);
            }
            if (curCell.xPos < GridWidth - 1 && !_grid[curCell.xPos + 1, curCell.yPos].Visited)
            {
                choises.Add(_grid[curCell.xPos + 1, curCell.yPos]);
            }
            if (curCell.yPos < GridHeight - 1 && !_grid[curCell.xPos, curCell.yPos + 1].Visited)
            {
                choises.Add(_grid[curCell.xPos, curCell.yPos + 1]);
            }

            if (choises.Count == 0)         //решение не найдено, нужен back track
            {
                if (path.Count > 1)
                {
                    // The dead-end cell is dropped but stays Visited, so the walk never tries it
                    // again. If the start cell itself has no moves left, the walk stops short of
                    // the last column.
                    path.RemoveAt(path.Count - 1);
                }
                else      //решения в принципе нет, что возможно
                {
                    break;
                }
            }
            else
            {
                var index = UnityEngine.Random.Range(0, choises.Count);    //выбираем рандомное следующее значение из доступных
                path.Add(choises[index]);
            }

            iteration++;
            // Stops after 2000 steps and leaves the path wherever it got to.
            if (iteration > 2000)
            {
                Debug.Log("path not found");
                break;
            }
        }

        if (LimitPathLength)
        {
            // A path outside the length range is discarded, and the method calls itself again
            // until a path fits.
            if (path.Count < MinPathLength || path.Count > MaxPathLength)   //путь не прошел по условиям варианта
            {
                RandomizeGrid();//перегенеируем поля
                return;
            }
        }

        for (var i = 0; i < path.Count; i++)     // задаем выходы ячейкам в соответствии с соседями в пути
        {
            // Each path cell opens toward its previous and next cells; the first cell also opens
            // left toward the entrance, and the last cell opens right toward the exit. Positions
            // choose the side: a neighbour at a smaller x opens the left side.
            if (i==0 || (i > 0 && path[i].xPos > path[i - 1].xPos || i < path.Count - 1 && path[i].xPos > path[i + 1].xPos))
            {
                path[i].ExitLeft = true;
            }
            if (i == path.Count - 1 || (i > 0 && path[i].xPos < path[i - 1].xPos || i < path.Count - 1 && path[i].xPos < path[i + 1].xPos))
            {
                path[i].ExitRight = true;
            }
            if (i > 0 && path[i].yPos > path[i - 1].yPos || i < path.Count - 1 && path[i].yPos > path[i + 1].yPos)
            {
                path[i].ExitTop = true;
            }
            if (i > 0 && path[i].yPos < path[i - 1].yPos || i < path.Count - 1 && path[i].yPos < path[i + 1].yPos)
            {
                path[i].ExitBottom = true;
            }
        }


        for (var y = 0; y < GridHeight; y++)       //рендерим сетку
        {
            for (var x = 0; x < GridWidth; x++)
            {
                _grid[x, y].DefineShape();
            }
        }
        
        // Scrambles the path but skips the first cell, which stays in its solved orientation. A
        // straight piece has two orientations, so one turn always leaves it unsolved.
        for (var i = 1; i < path.Count; i++)     //расчитываем правильные повороты
        {
            if (!path[i].Corner)                 //если ячейка не угол, то делаем только 1 поворот
            {
                path[i].Turn();
            }
            else                                              //если ячейка угол, то делаем 2 или 3 поворота
            {
                // The upper bound is rolled again at every check. Turns 1 and 2 always pass, and
                // turn 3 passes when the roll is 4, so a corner gets 2 or 3 turns, each half the
                // time. Since four turns restore a corner, it never starts solved.
                for (var turns = 1; turns < UnityEngine.Random.Range(3, 5); turns++)
                {
                    path[i].Turn();
                }
            }
        }


        //двигаем стартовый и финишный маркеры
        EntranceObj.transform.localPosition = new Vector3(EntranceObj.localPosition.x, GridTransform.localPosition.y - path[0].yPos * _gridGroup.cellSize.y - _gridGroup.cellSize.y / 2f, 0);
        ExitObj.transform.localPosition = new Vector3(ExitObj.localPosition.x, GridTransform.localPosition.y - path[path.Count - 1].yPos * _gridGroup.cellSize.y - _gridGroup.cellSize.y / 2f, 0);
        _lastCell = path[path.Count - 1];
    }

    /// <summary>
    /// Traces the pieces connected to the entrance as a growing list. Each connected cell makes its
    /// in-range neighbours selectable whether they connect or not, and a neighbour joins the trace
    /// when both facing sides are open. Every cell is hidden first and every selectable cell is
    /// then shown.
    /// </summary>
    private void UpdateVisibility()
    {
        //прячем все ячейки
        for (var y = 0; y < GridHeight; y++)
        {
            for (var x = 0; x < GridWidth; x++)
            {
                _grid[x, y].ShowCell(false);
            }
        }
        
        _avaliableCells = new List<GridCell>();
        var path = new List<GridCell>();
        
        // If the first cell does not open left, nothing is traced and only the first cell is
        // selectable.
        if (_firstCell.ExitLeft)
        {
            path.Add(_firstCell);
        }
        // The first cell is always selectable, so the player can turn it toward the entrance.
        _avaliableCells.Add(_firstCell);
        _firstCell.ShowCell(true);

        for (var i = 0; i < path.Count; i++)               //прогоняем весь буфер
        {
            var curCell = path[i];
            _avaliableCells.Add(curCell);                  //собираем все доступные клетки в список

            if (curCell.xPos > 0)
            {
                var checkCell = _grid[curCell.xPos - 1, curCell.yPos];     //проверяем соседние клетки
                if (!_avaliableCells.Contains(checkCell))
                {
                    _avaliableCells.Add(checkCell);
                }
                if (curCell.ExitLeft && checkCell.ExitRight && !path.Contains(checkCell))
                {
                    path.Add(checkCell);
                }
            }

            if (curCell.xPos < GridWidth - 1)
            {
                var checkCell = _grid[curCell.xPos + 1, curCell.yPos];     //проверяем соседние клетки
                if (!_avaliableCells.Contains(checkCell))
                {
                    _avaliableCells.Add(checkCell);
                }
                if (curCell.ExitRight && checkCell.ExitLeft && !path.Contains(checkCell))
                {
                    path.Add(checkCell);
                }
            }

            if (curCell.yPos > 0)
            {
                var checkCell = _grid[curCell.xPos, curCell.yPos - 1];     //проверяем соседние клетки
                if (!_avaliableCells.Contains(checkCell))
                {
                    _avaliableCells.Add(checkCell);
                }
                if (curCell.ExitTop && checkCell.ExitBottom && !path.Contains(checkCell))
                {
                    path.Add(checkCell);
                }
            }

            if (curCell.yPos < GridHeight - 1)
            {
                var checkCell = _grid[curCell.xPos, curCell.yPos + 1];     //проверяем соседние клетки
                if (!_avaliableCells.Contains(checkCell))
                {
                    _avaliableCells.Add(checkCell);
                }
                if (curCell.ExitBottom && checkCell.ExitTop && !path.Contains(checkCell))
                {
                    path.Add(checkCell);
                }
            }
        }

        for (var i = 0; i < _avaliableCells.Count; i++)
        {
            _avaliableCells[i].ShowCell(true);
        }

        // Wins only when the last cell added to the trace is the exit cell and that cell opens
        // right.
        if (path.Count > 0 && path[path.Count - 1] == _lastCell && path[path.Count - 1].ExitRight)   //победа!
        {
            Win();
        }
    }

    /// <summary>
    /// Selects a cell and moves the aim onto it. Calls are ignored for cells outside the selectable
    /// set and while this component is disabled, as it is after Win or Exit.
    /// </summary>
    public void OnGridElementMouseEnter(int xPos, int yPos)
    {
        if (!enabled || !_avaliableCells.Contains(_grid[xPos, yPos]))
        {
            return;
        }

        _selectedCell = _grid[xPos, yPos];
        Aim.enabled = true;
        // Puts the aim at the cell centre: with 100-unit cells, x 2 and y 1 land at grid x + 250
        // and grid y - 150.
        Aim.transform.localPosition = new Vector3(GridTransform.localPosition.x + xPos * _gridGroup.cellSize.x + _gridGroup.cellSize.x/2f, GridTransform.localPosition.y - yPos * _gridGroup.cellSize.y - _gridGroup.cellSize.y / 2f, 0);

        PlayOverSound();
    }

    /// <summary>
    /// Turns a selectable cell and then traces again, which can win the puzzle.
    /// </summary>
    public void OnGridElementClick(int xPos, int yPos)
    {
        if (enabled && _avaliableCells.Contains(_grid[xPos, yPos]))
        {
            _grid[xPos, yPos].Turn();
            UpdateVisibility();
            PlayTurnSound();
        }
    }

    /// <summary>
    /// Unity calls Update only while the component is enabled, so gamepad control stops after Win
    /// or Exit.
    /// </summary>
    void Update()
    {
        if (!AC.KickStarter.stateHandler.isACDisabled)
        {
            ControlHelper.SetCursorState(!ControlHelper.HaveJoystick());
        }

        // Joystick button 0 turns the selected cell the way a click does.
        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            OnGridElementClick(_selectedCell.xPos, _selectedCell.yPos);
        }

        _xAxis = Input.GetAxis("Horizontal");
        _yAxis = Input.GetAxis("Vertical");

        // The first matching direction sets the latch, so one push moves at most one cell; the
        // checks run right, left, up, down. A positive vertical axis moves to the smaller y, which
        // is the row above, and only selectable cells can be entered.
        if (_xAxis > StickSensitivity && !_moved && _selectedCell.xPos < GridWidth - 1 && _avaliableCells.Contains(_grid[_selectedCell.xPos + 1, _selectedCell.yPos]))
        {
            OnGridElementMouseEnter(_grid[_selectedCell.xPos + 1, _selectedCell.yPos].xPos, _grid[_selectedCell.xPos + 1, _selectedCell.yPos].yPos);
            _moved = true;
        }
        if (-_xAxis > StickSensitivity && !_moved && _selectedCell.xPos > 0 && _avaliableCells.Contains(_grid[_selectedCell.xPos - 1, _selectedCell.yPos]))
        {
            OnGridElementMouseEnter(_grid[_selectedCell.xPos - 1, _selectedCell.yPos].xPos, _grid[_selectedCell.xPos - 1, _selectedCell.yPos].yPos);
            _moved = true;
        }
        if (_yAxis > StickSensitivity && !_moved && _selectedCell.yPos > 0 && _avaliableCells.Contains(_grid[_selectedCell.xPos, _selectedCell.yPos - 1]))
        {
            OnGridElementMouseEnter(_grid[_selectedCell.xPos, _selectedCell.yPos - 1].xPos, _grid[_selectedCell.xPos, _selectedCell.yPos - 1].yPos);
            _moved = true;
        }
        if (-_yAxis > StickSensitivity && !_moved && _selectedCell.yPos < GridHeight - 1 && _avaliableCells.Contains(_grid[_selectedCell.xPos, _selectedCell.yPos + 1]))
        {
            OnGridElementMouseEnter(_grid[_selectedCell.xPos, _selectedCell.yPos + 1].xPos, _grid[_selectedCell.xPos, _selectedCell.yPos + 1].yPos);
            _moved = true;
        }
        // The latch clears only once both axes are back below StickSensitivity.
        if (Mathf.Abs(_xAxis) < StickSensitivity && Mathf.Abs(_yAxis) < StickSensitivity)
        {
            _moved = false;
        }
    }

    #region Game Controller

    /// <summary>
    /// The layout must exist before the trace. Re-enabling comes before selecting the first cell,
    /// because selection is ignored while the component is disabled.
    /// </summary>
    public override void StartPuzzle()
    {
        base.StartPuzzle();
        RandomizeGrid();
        enabled = true;
        UpdateVisibility();
        OnGridElementMouseEnter(_firstCell.xPos, _firstCell.yPos);
    }

    public override void Win()
    {
        Aim.enabled = false;
        base.Win();
        // Disabled after the base call, so onWin handlers run first and later input is ignored.
        enabled = false;
    }

    public override void Restart()
    {
        base.Restart();
        RandomizeGrid();
    }

    public override void Exit()
    {
        base.Exit();
        enabled = false;
    }

    private void PlayTurnSound()
    {
        if (TurnSound != null)
        {
            source.PlayOneShot(TurnSound);
        }
    }

    private void PlayOverSound()
    {
        if (MouseOverSound != null)
        {
            source.PlayOneShot(MouseOverSound);
        }
    }

    #endregion
}
