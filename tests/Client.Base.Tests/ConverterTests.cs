using Common.Utils;
using System;
using Xunit;

namespace Client.Base.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void NullAndDBNullGiveTheDefault()
        {
            Assert.Null(Converter.Convert<int?>(DBNull.Value));
            Assert.Null(Converter.Convert<string>(null));
            Assert.Equal(0L, Converter.Convert<long>(DBNull.Value));
        }

        [Fact]
        public void ALongAsTheListReadsIdConvertsToNullableIntAndLong()
        {
            object id = 42L;
            Assert.Equal(42, Converter.Convert<int?>(id));
            Assert.Equal(42L, Converter.Convert<long>(id));
        }
    }
}
