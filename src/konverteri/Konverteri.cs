/*
 * One-way WPF value converters for bindings, plus a comparer that orders worker rows. Every
 * ConvertBack throws NotImplementedException, so these suit only one-way bindings.
 */
using MSWData.LogStateReports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Expression = NCalc.Expression;

namespace SupervisorDashboards.konverteri
{
    /// <summary>
    /// Maps a percentage held as a boxed double to a brush: below 20 is red, 20 up to below 80 is
    /// orange, 80 and above is green; for example, 50 gives orange, and a value that isn't a double
    /// throws on the cast.
    /// </summary>
    public class ProgressForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double val = (double)value;
            Brush clr = Brushes.Red;

            if (val >= 80)
                clr = Brushes.Green;
            else if (val >= 20)
                clr = Brushes.Orange;

            return clr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ViewValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or false gives "Collapsed" and true gives "Visible"; a non-null value must be a
            // bool or the cast throws.
            string _param = "Collapsed";
            if (value != null && (bool)value)
            {
                _param = "Visible";
            }

            return _param;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ButtonVisibilityViewValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null value gives "Visible", whatever its content.
            string _param = "Collapsed";
            if (value != null)
            {
                _param = "Visible";
            }

            return _param;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Evaluates a boolean NCalc expression built from an int binding value and the
    /// ConverterParameter string.
    /// </summary>
    public class IntegerCompareConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or parameter gives false even when the target is Visibility.
            if (value == null || parameter == null)
                return false;

            int _val = (int)value;
            string _expression = (string)parameter;
            bool _ret = false;



            Expression ex;
            // With a @Value placeholder, the value's text replaces each occurrence, so value 5 and
            // "@Value > 3 && @Value < 10" evaluate "5 > 3 && 5 < 10" to true; without one, the
            // parameter is appended, so ">3" becomes "5>3".
            if (_expression.Contains("@Value"))
            {
                ex = new Expression(_expression.Replace("@Value", _val.ToString()));
            }
            else
                ex = new Expression(_val + _expression);

            // An expression that does not yield a bool throws on this cast.
            _ret = (bool)ex.Evaluate();

            // A Visibility target gets Visible or Collapsed; any other target gets the bool.
            if (targetType == typeof(bool))
            {
                return _ret;
            }
            else if (targetType == typeof(Visibility))
            {
                return _ret ? Visibility.Visible : Visibility.Collapsed;
            }
            else
                return _ret;
            
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Orders worker rows by NazivModula, then DokTitle, then Preostalo, moving to the next key
    /// only when the earlier ones are equal, with a null key sorting before a non-null one.
    /// </summary>
    public class RadnikSorter: System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            int ret = 0;
            if(x != null && y != null)
            {
                RadnikData xNew = (RadnikData)x;
                RadnikData yNew = (RadnikData)y;

                // Strings compare by value here; two null names count as equal and fall through to
                // the title.
                if(xNew.NazivModula != yNew.NazivModula)
                {
                    if(xNew.NazivModula != null && yNew.NazivModula != null)
                        ret = xNew.NazivModula.CompareTo(yNew.NazivModula);
                    else if(yNew.NazivModula == null)
                        ret = 1;
                    else if(xNew.NazivModula == null)
                        ret = -1;
                }
                else if(xNew.DokTitle != yNew.DokTitle)
                {
                    if(xNew.DokTitle != null && yNew.DokTitle != null)
                        ret = xNew.DokTitle.CompareTo(yNew.DokTitle);
                    else if(yNew.DokTitle == null)
                        ret = 1;
                    else if (xNew.DokTitle == null)
                        ret = -1;
                }
                else if(xNew.Preostalo != yNew.Preostalo)
                {
                    // When both are set, their values are compared; if all three keys are equal,
                    // ret stays 0.
                    if (xNew.Preostalo != null && yNew.Preostalo != null)
                        ret = xNew.Preostalo.Value.CompareTo(yNew.Preostalo.Value);
                    else if (yNew.Preostalo == null)
                        ret = 1;
                    else if (xNew.Preostalo == null)
                        ret = -1;
                }
            }
            else if(x == null)
            {
                // A null x gives -1 even if y is null too, because it is checked first.
                ret = -1;
            }
            else if(y == null)
            {
                ret = 1;
            }

            return ret;
        }
    }
}
