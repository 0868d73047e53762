/*
 * Builds a throwaway LDAP server for the tests. It writes a slapd.conf in a temp folder for each
 * fixture and fills an mdb database offline with slapadd from contacts.ldif, found next to the
 * test binaries. slapd is then started on a loopback port chosen by FreePort. The constructor
 * returns once the port accepts TCP connections or after about ten seconds of polling, whichever
 * comes first. Dispose kills the server if it is still running and deletes the folder along with
 * the database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Siemens.OptiClient.Ldap.Tests
{
    /// <summary>
    /// An OpenLDAP server (Debian's slapd) on 127.0.0.1 at a free port, filled from contacts.ldif
    /// under dc=example,dc=com; stopped and removed when disposed.
    /// </summary>
    public sealed class SlapdFixture : IDisposable
    {
        public const string Suffix = "dc=example,dc=com";

        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "c1-slapd-" + Guid.NewGuid().ToString("N"));
        private readonly Process m_process;

        public SlapdFixture()
        {
            Directory.CreateDirectory(Path.Combine(m_sFolder, "db"));
            string sConfig = Path.Combine(m_sFolder, "slapd.conf");
            // The three schemas supply the person and organisation object classes that the ldif
            // entries use; the database directory has to exist before slapadd runs, hence the
            // CreateDirectory above.
            File.WriteAllText(sConfig,
                "include /etc/ldap/schema/core.schema\n" +
                "include /etc/ldap/schema/cosine.schema\n" +
                "include /etc/ldap/schema/inetorgperson.schema\n" +
                "modulepath /usr/lib/ldap\n" +
                "moduleload back_mdb\n" +
                "database mdb\n" +
                "suffix \"" + Suffix + "\"\n" +
                "rootdn \"cn=admin," + Suffix + "\"\n" +
                "rootpw secret\n" +
                "directory " + Path.Combine(m_sFolder, "db") + "\n");
            // Loading before slapd starts means the server has the data from its first request;
            // Run throws if slapadd exits with a nonzero code.
            Run("/usr/sbin/slapadd", "-f " + sConfig + " -l " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contacts.ldif"));

            // Assigned before the process starts because both the -h URL and IsListening read it.
            Port = FreePort();
            m_process = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", "-f " + sConfig + " -h ldap://127.0.0.1:" + Port + "/ -d 0")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // stderr is redirected and read asynchronously with an empty handler, so its output is
            // drained and does not fill the pipe and block slapd.
            m_process.ErrorDataReceived += delegate { };
            m_process.BeginErrorReadLine();
            // Up to 100 polls of 100 ms, about ten seconds; if slapd never listens, the loop
            // simply ends and the tests then fail on their own timeouts.
            for (int i = 0; i < 100 && !IsListening(); i++)
            {
                Thread.Sleep(100);
            }
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            if (!m_process.HasExited)
            {
                m_process.Kill();
                // Waits at most five seconds so that the folder is not deleted while the process
                // still runs.
                m_process.WaitForExit(5000);
            }
            Directory.Delete(m_sFolder, true);
        }

        private bool IsListening()
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    // A refused connection surfaces as a SocketException and means the server is
                    // not listening yet.
                    client.Connect(IPAddress.Loopback, Port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port; reading it and then stopping
            // the listener releases the port for slapd.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return iPort;
        }

        private static void Run(string sFile, string sArguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(sFile, sArguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Reading stderr to the end before WaitForExit avoids a deadlock when the child
                // fills the pipe; the text goes into the exception message.
                string sError = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(sFile + " failed: " + sError);
                }
            }
        }
    }
}
