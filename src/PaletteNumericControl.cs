/*
 * Exposes an integer Value, held to a single digit from 0 to 9, as the text of a palette control
 * whose characters are the ten decimal digits. When Value changes, the text is written directly
 * before initialization or in the designer. Otherwise the old and new digit strings go to MoveTo.
 * OnApplyTemplate handles the default of zero, which raises no change callback.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace ZenroLix.Palette
{
  public class PaletteNumericControl : BasePaletteDefinition
  {
    /// <summary>
    /// The characters the palette can display, in order.
    /// </summary>
    protected override string DefinitionCase { get => "0123456789"; }

    /// <summary>
    /// Digits have no case, so both character sets are the same.
    /// </summary>
    protected override string DefinitionNoCase { get => DefinitionCase; }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // si le nombre est égal à 0 affiche le zero
      if (Value == 0)
      {
        Text = "0";
      }
    }

    [Category( "Palette" )]
    public int Value
    {
      get => (int) GetValue( ValueProperty );
      set => SetValue( ValueProperty, value );
    }

    #region DependencyProperty
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register( "Value",
                                     typeof( int ),
                                     typeof( PaletteNumericControl ),
                                     new PropertyMetadata( 0, ( ss, ee ) => // PropertyChanged
                                     {
                                       if (ss is PaletteNumericControl uc)
                                       {
                                         // Before the control is initialized, or in the designer,
                                         // the text and display are set at once instead of moving.
                                         if (!uc.IsInitialized || DesignerProperties.GetIsInDesignMode( uc ))
                                         {
                                           uc.Text = ee.NewValue.ToString();
                                           uc.SetAll( BasePaletteAnimation.SetMode.All );
                                         }
                                         else
                                         {
                                           string vo = ee.OldValue.ToString();
                                           string vn = ee.NewValue.ToString();
                                           // Coercion has already clamped both values, so equal
                                           // strings mean nothing visible changed and no move
                                           // starts.
                                           if (!vo.Equals( vn )) uc.MoveTo( vo, vn );
                                         }
                                       }
                                     },
                                     ( ss, ee ) => // CoerceValue
                                     {
                                       int recal = 0;
                                       // A base value that is not a boxed int makes the unboxing
                                       // throw and leaves 0, so 12 becomes 9, -3 becomes 0, and a
                                       // wrong type becomes 0.
                                       try
                                       {
                                         recal = (int) ee;
                                         if (recal < 0) recal = 0;
                                         else if (recal > 9) recal = 9;
                                       }
                                       catch
                                       { }
                                       return recal;
                                     } ) );
    #endregion

  }
}
