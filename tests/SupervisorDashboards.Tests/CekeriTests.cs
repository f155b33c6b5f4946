/*
 * Tests how RadnikSorter orders worker rows and how Napuni fills ListaRadnika, through a manager
 * subclass that needs no database.
 */
using System.Collections.Generic;
using System.Linq;
using MSWData.LogStateReports;
using SupervisorDashboards.konverteri;
using Xunit;

namespace SupervisorDashboards.Tests
{
    public class CekeriTests
    {
        private static RadnikData Red(string modul, string dok, decimal? preostalo, short? uid = 1)
        {
            return new RadnikData { UID = uid, NazivModula = modul, DokTitle = dok, Preostalo = preostalo };
        }

        [Fact]
        public void RadnikSorter_OrdersByModuleThenDocumentThenRemaining_NullFirst()
        {
            // The rows are given to the sorter as object.
            var redovi = new object[]
            {
                Red("B", "D1", 5), Red("A", "D2", 1), Red("A", "D1", 7), Red("A", "D1", null),
                Red(null, "D9", 9), Red("A", null, 3), Red("A", "D1", 2)
            };

            System.Array.Sort(redovi, new RadnikSorter());

            var poredak = redovi.Cast<RadnikData>().Select(i => $"{i.NazivModula}|{i.DokTitle}|{i.Preostalo}");
            // Null sorts first at each level: a null module before "A", a null document within
            // "A", and a null remaining quantity before 2 and 7. Null interpolates as empty text.
            Assert.Equal(new[] { "|D9|9", "A||3", "A|D1|", "A|D1|2", "A|D1|7", "A|D2|1", "B|D1|5" }, poredak);
        }

        /// <summary>
        /// Hands a fixed list to Napuni, so LoadData runs without a database.
        /// </summary>
        private class TestStanjeManager : RadniciStanjeManager
        {
            public List<RadnikData> Stavke { get; set; }

            public override void LoadData()
            {
                Napuni(Stavke);
            }
        }

        [Fact]
        public void PoModulu_OneRowPerCheckerAndModule_WithRemainingSummed()
        {
            var manager = new TestStanjeManager
            {
                Stavke = new List<RadnikData> { Red("A", "D1", 2), Red("A", "D2", 3), Red("B", "D3", 4), Red("A", "D4", 5, uid: 2) }
            };
            // The reference is kept to show that loads refill this same list.
            var lista = manager.ListaRadnika;

            manager.LoadData();
            Assert.Equal(4, lista.Count);

            manager.MetodSumiranja = RadniciStanjeManager.MODUS_SUMIRANJA.PO_MODULU;
            manager.LoadData();

            Assert.Same(lista, manager.ListaRadnika);
            // Three rows: user 1 in A (D1, D2), user 1 in B, and user 2 in A.
            Assert.Equal(3, lista.Count);
            var prvi = lista.Single(i => i.UID == 1 && i.NazivModula == "A");
            // 2 + 3 = 5, and the documents are joined in input order.
            Assert.Equal(5, prvi.Preostalo);
            Assert.Equal("D1, D2", prvi.DokTitle);
        }
    }
}
