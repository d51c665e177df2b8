// NetOffice(Excel を操作する COM ラッパー)の代替。NetOffice は入手できず Excel もここでは動かないため、
// ExcelTool と Output が呼ぶメンバーだけを持ち、ブックの読み書きは EPPlus 4.5.3.3 に任せる。
// 位置と大きさは Excel と同じくポイント単位(1 ポイント = 4/3 ピクセル)。
using NetOffice.ExcelApi.Enums;
using NetOffice.OfficeApi.Enums;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace NetOffice.OfficeApi.Enums
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum MsoAutoShapeType { msoShapeRectangle = 1 }
}

namespace NetOffice.ExcelApi.Enums
{
    public enum XlWindowState { xlMaximized = -4137 }
    public enum XlPlacement { xlMoveAndSize = 1 }
}

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// Excel アプリケーション
    /// </summary>
    public class Application : IDisposable
    {
        /// <summary>クリップボード(Range.Copy したコピー元)</summary>
        internal static Range clipboard;

        public Workbooks Workbooks { get; } = new Workbooks();
        public bool ScreenUpdating { get; set; }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public XlWindowState WindowState { get; set; }

        public void Quit()
        {
            Workbooks.ForEach(book => book.package.Dispose());
            Workbooks.Clear();
        }

        public void Dispose() { Quit(); }
    }

    public class Workbooks : List<Workbook>
    {
        public Workbook Open(string fileName)
        {
            var book = new Workbook(new ExcelPackage(new FileInfo(fileName)));
            Add(book);
            return book;
        }
    }

    public class Workbook
    {
        internal readonly ExcelPackage package;

        internal Workbook(ExcelPackage package)
        {
            this.package = package;
            Sheets = new Sheets(package.Workbook.Worksheets);
        }

        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;

        public void SaveAs(string fileName) { package.SaveAs(new FileInfo(fileName)); }
    }

    public class Sheets
    {
        private readonly ExcelWorksheets _sheets;

        internal Sheets(ExcelWorksheets sheets) { _sheets = sheets; }

        public int Count => _sheets.Count;
        public object this[int index] => new Worksheet(_sheets[index]);

        /// <summary>
        /// 先頭に新しいシートを追加(Excel と同じく Sheet+番号 の名前)
        /// </summary>
        public object Add()
        {
            var no = _sheets.Count + 1;
            while (_sheets["Sheet" + no] != null) { no++; }
            var sheet = _sheets.Add("Sheet" + no);
            _sheets.MoveToStart(sheet.Name);
            return new Worksheet(sheet);
        }
    }

    public class Worksheet
    {
        internal readonly ExcelWorksheet sheet;
        internal Range selection;

        internal Worksheet(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
            Shapes = new Shapes(sheet.Drawings);
        }

        public string Name { get => sheet.Name; set => sheet.Name = value; }
        public Shapes Shapes { get; }
        public Range Rows => new Range(this, sheet.Cells);

        /// <summary>
        /// 名前(ブックまたはシートの名前付き範囲)かアドレスで範囲を取得
        /// </summary>
        public Range Range(string cell)
        {
            var names = sheet.Workbook.Names;
            ExcelRangeBase range = names.ContainsKey(cell) ? names[cell]
                : sheet.Names.ContainsKey(cell) ? sheet.Names[cell] : (ExcelRangeBase)sheet.Cells[cell];
            return new Range(this, range);
        }

        public void Select() { sheet.Select(); }

        /// <summary>
        /// クリップボードの範囲を選択範囲へ繰り返し貼り付け(行のコピーでは行の高さも)
        /// </summary>
        public void Paste()
        {
            var from = Application.clipboard.range;
            var to = selection.range;
            var rows = from.End.Row - from.Start.Row + 1;
            for (int row = to.Start.Row; row <= to.End.Row; row += rows)
            {
                if (row != from.Start.Row || from.Worksheet != sheet) { from.Copy(sheet.Cells[row, to.Start.Column]); }
                if (from.End.Column != ExcelPackage.MaxColumns) { continue; }
                for (int i = 0; i < rows; i++)
                {
                    sheet.Row(row + i).Height = from.Worksheet.Row(from.Start.Row + i).Height;
                }
            }
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        internal readonly ExcelRangeBase range;

        internal Range(Worksheet sheet, ExcelRangeBase range)
        {
            _sheet = sheet;
            this.range = range;
        }

        public Range this[string address] => _sheet.Range(address);
        public object Value { get => range.Value; set => range.Value = value; }
        public int Row => range.Start.Row;
        public int Column => range.Start.Column;

        public double ColumnWidth
        {
            get => _sheet.sheet.Column(Column).Width;
            set { for (int col = Column; col <= range.End.Column; col++) { _sheet.sheet.Column(col).Width = value; } }
        }

        // 位置と大きさ(ポイント)
        public double Left => Columns(1, Column);
        public double Top => Rows(1, Row);
        public double Width => Columns(Column, range.End.Column + 1);
        public double Height => Rows(Row, range.End.Row + 1);

        public void Select() { _sheet.selection = this; }
        public void Copy() { Application.clipboard = this; }

        /// <summary>
        /// 列幅の合計。列幅(文字数)は Excel と同じ計算でピクセルにする
        /// </summary>
        private double Columns(int from, int to)
        {
            var mdw = _sheet.sheet.Workbook.MaxFontWidth;
            double pixels = 0;
            for (int col = from; col < to; col++)
            {
                var width = (decimal)_sheet.sheet.Column(col).Width;
                pixels += (int)decimal.Truncate((256 * width + decimal.Truncate(128 / mdw)) / 256 * mdw);
            }
            return pixels * 3 / 4;
        }

        /// <summary>
        /// 行の高さの合計
        /// </summary>
        private double Rows(int from, int to)
        {
            double points = 0;
            for (int row = from; row < to; row++) { points += _sheet.sheet.Row(row).Height; }
            return points;
        }
    }

    public class Shapes
    {
        private readonly ExcelDrawings _drawings;

        internal Shapes(ExcelDrawings drawings) { _drawings = drawings; }

        public Shape AddPicture(string fileName, MsoTriState linkToFile, MsoTriState saveWithDocument, float left, float top, float width, float height)
        {
            return new Shape(_drawings.AddPicture(NewName(), new FileInfo(fileName)), left, top, width, height);
        }

        public Shape AddShape(MsoAutoShapeType type, float left, float top, float width, float height)
        {
            return new Shape(_drawings.AddShape(NewName(), eShapeStyle.Rect), left, top, width, height);
        }

        private string NewName() { return "図 " + (_drawings.Count + 1); }
    }

    public class Shape
    {
        private readonly ExcelDrawing _drawing;
        private float _left, _top, _width, _height;

        internal Shape(ExcelDrawing drawing, float left, float top, float width, float height)
        {
            _drawing = drawing;
            _left = left;
            _top = top;
            _width = width;
            _height = height;
            Locate();
        }

        public string Name { get => _drawing.Name; set => _drawing.Name = value; }
        public float Left { get => _left; set { _left = value; Locate(); } }
        public float Top { get => _top; set { _top = value; Locate(); } }
        public float Width { get => _width; set { _width = value; Locate(); } }
        public float Height { get => _height; set { _height = value; Locate(); } }

        /// <summary>セルに合わせて移動やサイズ変更をする(xlMoveAndSize)</summary>
        public XlPlacement Placement { set => _drawing.EditAs = eEditAs.TwoCell; }

        public FillFormat Fill => new FillFormat(((ExcelShape)_drawing).Fill);
        public LineFormat Line => new LineFormat(((ExcelShape)_drawing).Border.Fill);

        /// <summary>
        /// ポイントをピクセルにして配置
        /// </summary>
        private void Locate()
        {
            _drawing.SetPosition((int)Math.Round(_top * 4 / 3), (int)Math.Round(_left * 4 / 3));
            _drawing.SetSize((int)Math.Round(_width * 4 / 3), (int)Math.Round(_height * 4 / 3));
        }
    }

    public class FillFormat
    {
        internal readonly ExcelDrawingFill fill;

        internal FillFormat(ExcelDrawingFill fill) { this.fill = fill; }

        public MsoTriState Visible { set => fill.Style = value == MsoTriState.msoFalse ? eFillStyle.NoFill : eFillStyle.SolidFill; }
    }

    public class LineFormat : FillFormat
    {
        internal LineFormat(ExcelDrawingFill fill) : base(fill) { }

        public ColorFormat ForeColor => new ColorFormat(fill);
        /// <summary>
        /// 透過率(0～1)。EPPlus は透過率の設定で既定の色を書くため、色を戻す
        /// </summary>
        public float Transparency
        {
            set
            {
                var color = fill.Color;
                fill.Transparancy = (int)Math.Round(value * 100);
                fill.Color = color;
            }
        }
    }

    public class ColorFormat
    {
        private readonly ExcelDrawingFill _fill;

        internal ColorFormat(ExcelDrawingFill fill) { _fill = fill; }

        /// <summary>色(Excel の RGB 値は 0xBBGGRR)</summary>
        public int RGB { set => _fill.Color = Color.FromArgb(value & 255, value >> 8 & 255, value >> 16 & 255); }
    }
}
