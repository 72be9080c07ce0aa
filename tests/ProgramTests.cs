/*
 * Checks that the Program assembly's entry point returns an exit code based on the uninstall key's
 * DisplayVersion in both the Wow6432Node and native registry locations. Each case resets both keys
 * and then invokes Main.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// {0} takes the node prefix; the doubled braces survive string.Format as the literal braces of
    /// the key name.
    /// </summary>
    const string Key = @"SOFTWARE\{0}Microsoft\Windows\CurrentVersion\Uninstall\{{5D45E67C-B04E-411F-93BB-947DAAF355D5}}";

    static ProgramTests()
    {
        // Mono keeps its registry under this folder; a fresh one leaves the machine's own untouched.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
    }

    [Theory]
    [InlineData(null, null, 0)]
    [InlineData("1.0.2990", null, 1)]
    [InlineData("1.0.3009", "1.0.2990", 0)]
    [InlineData(null, "1.0.3008", 1)]
    [InlineData("2.0.100", null, 0)]
    public void ExitCodeTellsWhetherTheVersionNeedsAnUpgrade(string wow6432Node, string native, int expected)
    {
        Write(@"Wow6432Node\", wow6432Node);
        Write("", native);
        // Main is static, so the target is null. Passing an empty args array yields 1 only for the
        // lone 1.0.2990 and 1.0.3008 cases.
        Assert.Equal(expected, Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { new string[0] }));
    }

    static void Write(string node, string version)
    {
        string path = string.Format(Key, node);
        // With false, a missing key doesn't throw, so no value is left over from an earlier case.
        Registry.LocalMachine.DeleteSubKeyTree(path, false);
        if (version != null)
        {
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + path, "DisplayVersion", version);
        }
    }
}
