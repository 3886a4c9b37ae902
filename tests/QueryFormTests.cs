using System.Reflection;
using System.Windows.Forms;
using Jade_C;
using Xunit;

public class QueryFormTests
{
    private static void Invoke(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    [Fact]
    public void ValuesOutsideTheRangeAreClampedToItsLimits()
    {
        using (QueryForm form = new QueryForm("Divider", "N", 5, 1, 10))
        {
            form.queryValTxt.Text = "99";
            Invoke(form, "queryValTxt_Process", form);
            Assert.Equal(10L, form.divVal);
        }
    }
}
