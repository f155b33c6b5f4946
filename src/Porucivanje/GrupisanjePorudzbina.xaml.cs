/*
 * A WPF control that copies the given orders into an observable collection and loads all
 * order-group names, sorted by name, from the database. It preselects the group of the first order
 * that has one. While the user types a group name, the first cached name matching the text is
 * offered as a hint, and Enter accepts it. The cancel and apply buttons only raise the Odustani or
 * Sacuvaj events, leaving all work to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MSWData.DataFactories;

namespace SupervisorDashboards.Porucivanje {
    /// <summary>
    ///     Interaction logic for GrupisanjePorudzbina.xaml
    /// </summary>
    public partial class GrupisanjePorudzbina : UserControl {
        public static readonly DependencyProperty NazivGrupeProperty = DependencyProperty.Register("NazivGrupe", typeof(string), typeof(GrupisanjePorudzbina));

        public static readonly DependencyProperty GroupHintProperty = DependencyProperty.Register("GroupHint", typeof(string), typeof(GrupisanjePorudzbina));

        public static readonly DependencyProperty ListaRedovaProperty = DependencyProperty.Register("ListaRedova",
            typeof(System.Collections.ObjectModel.ObservableCollection<PorudzbinaModel>), typeof(GrupisanjePorudzbina));

        /// <summary>
        /// Filled once in LoadData; hint lookups read this list and never query the database again.
        /// </summary>
        private List<string> groupCache;

        public GrupisanjePorudzbina(List<PorudzbinaModel> lista) {
            // LoadData runs before InitializeComponent, so the properties already hold their
            // values when the XAML bindings attach.
            LoadData(lista);

            InitializeComponent();
        }

        public string NazivGrupe {
            get { return (string)GetValue(NazivGrupeProperty); }
            set { SetValue(NazivGrupeProperty, value); }
        }

        public string GroupHint {
            get { return (string)GetValue(GroupHintProperty); }
            set { SetValue(GroupHintProperty, value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<PorudzbinaModel> ListaRedova {
            get { return (System.Collections.ObjectModel.ObservableCollection<PorudzbinaModel>)GetValue(ListaRedovaProperty); }
            set { SetValue(ListaRedovaProperty, value); }
        }

        /// <summary>
        /// Returns true only for Enter or Return. Example: with cache "Alfa", "Beta" and text "be",
        /// the hint is "Beta", and Enter makes it the group name. Enter with no match leaves the
        /// name unchanged. Empty text matches the first cached name.
        /// </summary>
        private bool CheckOrApplyHint(TextBox txtbox, Key key) {
            var txt = txtbox.Text;
            var hint = groupCache.FirstOrDefault(i => i.ToLower().StartsWith(txt.ToLower()));

            if (key == Key.Enter || key == Key.Return) {
                if (hint != null) {
                    GroupHint = null;
                    NazivGrupe = hint;
                }

                return true;
            }

            GroupHint = hint;

            return false;
        }

        private void LoadData(List<PorudzbinaModel> lista) {
            // On a new control this is null, so a collection is created; otherwise the same
            // instance is cleared and reused.
            if (ListaRedova == null) {
                ListaRedova = new System.Collections.ObjectModel.ObservableCollection<PorudzbinaModel>();
            } else {
                ListaRedova.Clear();
            }

            foreach (PorudzbinaModel model in lista) {
                ListaRedova.Add(model);
            }

            using (var db = ModelFactory.getMSWModel()) {
                var groupNames = db.PorudzbineGrupe.OrderBy(pg => pg.naziv).Select(pg => pg.naziv);
                groupCache = groupNames.ToList();
            }

            // Only the first non-null pgrupaNaziv is kept, because later orders find NazivGrupe
            // already set.
            foreach (var porudzbinaModel in ListaRedova) {
                if (NazivGrupe == null) {
                    NazivGrupe = porudzbinaModel.pgrupaNaziv;
                }
            }
        }

        private void ClearGroupField() {
            NazivGrupe = null;
            GroupHint = null;
        }


        private void OdustaniClick(object sender, RoutedEventArgs e) {
            OnOdustani();
        }

        private void PrimeniClick(object sender, RoutedEventArgs e) {
            OnSacuvaj();
        }

        private void OnOdustani() {
            // Copying the handler to a local first means an unsubscribe between the check and the
            // call cannot cause a null call.
            EventHandler handler = Odustani;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        private void OnSacuvaj() {
            EventHandler handler = Sacuvaj;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }

        public event EventHandler Odustani;

        public event EventHandler Sacuvaj;

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e) {
            // Marking Enter as handled stops the key from routing further.
            e.Handled = CheckOrApplyHint((TextBox)sender, e.Key);
        }

        private void Btn_clear_OnClick(object sender, RoutedEventArgs e) {
            ClearGroupField();
        }
    }
}
