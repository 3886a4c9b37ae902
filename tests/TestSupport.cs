using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// What the test classes share: the forms' private members by reflection, the HAL state and board
// handle the main window makes, and the answering of the modal windows a job opens.
internal static unsafe class TestSupport
{
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    internal static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    internal static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, Any).SetValue(target, value);
    }

    /// <summary>The method of that name whose parameters take args (a null fits any).</summary>
    internal static object Call(object target, string method, params object[] args)
    {
        return CallOn(target.GetType(), target, method, args);
    }

    internal static object CallStatic<T>(string method, params object[] args)
    {
        return CallOn(typeof(T), null, method, args);
    }

    private static object CallOn(Type type, object target, string method, object[] args)
    {
        return type.GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length
                                                && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(fits => fits))
                   .Invoke(target, args);
    }

    internal static byte* Zeroed(int size)
    {
        byte* p = (byte*)Marshal.AllocHGlobal(size);
        for (int i = 0; i < size; i++) p[i] = 0;
        return p;
    }

    /// <summary>The HAL state, board handle and GUI parameters the program shares, made as the main window makes them where they are not there yet.</summary>
    internal static hal_api_s* Hal()
    {
        if (Module1.halApi == null)
        {
            Module1.halApi = (hal_api_s*)Zeroed(sizeof(hal_api_s));
            Module1.init_api(Module1.halApi);
        }
        if (Module1.evalBoard == null) Module1.evalBoard = (zlJadeIo_HandleS*)Zeroed(sizeof(zlJadeIo_HandleS));
        if (Module1.guiParams == null)
        {
            Module1.guiParams = (__dev_GuiParamS*)Zeroed(sizeof(__dev_GuiParamS));
            Module1.guiParams->evalHandle = Module1.evalBoard;
        }
        return Module1.halApi;
    }

    // A board handle of the test's own: the stand-in's channels live for the whole process.
    internal static zlJadeIo_HandleS* NewHandle()
    {
        return (zlJadeIo_HandleS*)Zeroed(sizeof(zlJadeIo_HandleS));
    }

    internal static zlJadeIo_HandleS* OpenBoard()
    {
        zlJadeIo_HandleS* h = NewHandle();
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardOpen(0, 1, h));
        return h;
    }

    internal static void CloseBoard(zlJadeIo_HandleS* h)
    {
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardClose(h));
        Assert.Equal(0, h->channelA.ftHandle | h->channelB.ftHandle);
        Marshal.FreeHGlobal((IntPtr)h);
    }

    /// <summary>Runs act; each modal window it opens is handed to answer, which closes it.</summary>
    internal static void Answering(Action<Form> answer, Action act)
    {
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (shown != null)
                {
                    timer.Stop();
                    answer(shown);
                    timer.Start();
                }
            };
            timer.Start();
            act();
        }
    }

    /// <summary>Runs act and closes the message window it shows; returns the message.</summary>
    internal static string MessageShown(Action act)
    {
        string text = null;
        Answering(f =>
        {
            text = ((Jade_C.MessageForm)f).txtMessage.Text;
            f.Close();
        }, act);
        return text;
    }
}
