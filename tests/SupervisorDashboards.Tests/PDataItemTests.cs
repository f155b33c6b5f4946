/*
 * Tests PDataItem's points per hour and the change notice for it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SupervisorDashboards.Performanse;
using Xunit;

namespace SupervisorDashboards.Tests
{
    public class PDataItemTests
    {
        [Fact]
        public void PoenaPoSatu_IsPointsOverHours_AndZeroWithoutHours()
        {
            // 120 points over 8 hours is 15.
            var item = new PDataItem { TotalPoena = 120, TotalVremena = 8 };
            Assert.Equal(15m, item.PoenaPoSatu);

            // Zero hours gives 0, not a division by zero.
            item.TotalVremena = 0;
            Assert.Equal(0m, item.PoenaPoSatu);
        }

        [Fact]
        public void ChangingTotalPoena_AnnouncesPoenaPoSatu()
        {
            var item = new PDataItem();
            var names = new List<string>();
            ((INotifyPropertyChanged)item).PropertyChanged += (s, e) => names.Add(e.PropertyName);

            // Changing the points must also announce the derived PoenaPoSatu.
            item.TotalPoena = 10;

            Assert.Contains("PoenaPoSatu", names);
        }
    }
}
