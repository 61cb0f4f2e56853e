using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MoveGraphLibrary
{
  /// <summary>
  /// Класс, реализующий диалоговое окно для выбора цвета с возможностью
  /// задания заголовка.
  /// </summary>
  public class ColorDialogWithTitle : ColorDialog
  {
    /// <summary>
    /// Заголовок.
    /// </summary>
    private string title = string.Empty;
    //
    /// <summary>
    /// Заголовок установлен.
    /// </summary>
    private bool titleSet = false;
    //
    /// <summary>
    /// Устанавливает заголовок.
    /// </summary>
    /// <param name="hWnd">Дескриптор окна.</param>
    /// <param name="lpString">Строка символов.</param>
    [DllImport("user32.dll")]
    private static extern bool SetWindowText(IntPtr hWnd, string lpString);
    //
    /// <summary>
    /// Заголовок.
    /// </summary>
    public string Title
    {
      get
      {
        return this.title;
      } // get
      set
      {
        // A null title is ignored. Setting the same text again does not clear titleSet, so the
        // dialog caption is not rewritten for an unchanged title.
        if ((value != null) && (value != this.title))
        {
          this.title = value;
          // Clearing the flag makes the next hook message apply the new caption.
          this.titleSet = false;
        }
      } // set
    } // Title
    //
    #region Переопределяемые методы базового класса
    //
    /// <summary>
    /// Метод, задающий заголовок.
    /// </summary>
    protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
    {
      // The hook receives many messages; the caption is written once, on the first one after the
      // title changes, not on each message.
      if (!this.titleSet)
      {
        // The dialog's own caption is set through the Windows API, because ColorDialog offers no
        // title property.
        SetWindowText(hWnd, this.title);
        this.titleSet = true;
      }
      // Основной метод
      return base.HookProc(hWnd, msg, wparam, lparam);
    } // метод заголовка
    //
    #endregion Переопределяемые методы базового класса
  } // класс ColorDialogWithTitle
} // namespace MoveGraphLibrary
