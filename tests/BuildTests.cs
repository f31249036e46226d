/*
 * Checks that frmInfo.changeNumToWord turns an amount string into capital Chinese numerals:
 * 1200.50 gives 壹仟贰佰元零伍角整, 0 gives 零元整 and non-numeric text gives null.
 */
using TenderApp.ClientForm;
using Xunit;

namespace TenderApp.Tests
{
    public class BuildTests
    {
        [Fact]
        public void ChangeNumToWordWritesCapitalNumerals()
        {
            using (frmInfo frm = new frmInfo())
            {
                Assert.Equal("壹仟贰佰元零伍角整", frm.changeNumToWord("1200.50"));
                Assert.Equal("零元整", frm.changeNumToWord("0"));
                Assert.Null(frm.changeNumToWord("abc"));
            }
        }
    }
}
