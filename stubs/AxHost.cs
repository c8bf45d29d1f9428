// Stand-in for the ActiveX-container part of System.Windows.Forms.AxHost, which Mono's Windows
// Forms leaves unimplemented. Compiled into AxSTOCKTICKERLib only off Windows, where it shadows
// Mono's AxHost; on Windows the real AxHost hosts the real control. It holds only what
// AxStockTicker uses, and creates the control from the stand-in class that carries its CLSID.
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace System.Windows.Forms
{
	public abstract class AxHost : Control
	{
		private readonly Guid clsid;
		private Control ocx;

		protected AxHost(string clsid)
		{
			this.clsid = new Guid(clsid);
		}

		public object GetOcx()
		{
			return ocx;
		}

		protected virtual void AttachInterfaces()
		{
		}

		protected virtual void CreateSink()
		{
		}

		protected virtual void DetachSink()
		{
		}

		/// <summary>
		/// As the container does on Windows: the window's creation creates the control by its
		/// CLSID, docks it inside, then attaches the wrapper's interfaces and its event sink.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (ocx == null)
			{
				Type type = Array.Find(typeof(AxHost).Assembly.GetTypes(), t => !t.IsImport && t.IsSubclassOf(typeof(Control)) && t.GUID == clsid);
				ocx = (Control)Activator.CreateInstance(type, true);
				ocx.Dock = DockStyle.Fill;
				Controls.Add(ocx);
			}
			AttachInterfaces();
			CreateSink();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			DetachSink();
			base.OnHandleDestroyed(e);
		}

		protected static Color GetColorFromOleColor(uint color)
		{
			return ColorTranslator.FromOle((int)color);
		}

		protected static uint GetOleColorFromColor(Color color)
		{
			return (uint)ColorTranslator.ToOle(color);
		}

		[AttributeUsage(AttributeTargets.Class)]
		public sealed class ClsidAttribute : Attribute
		{
			public ClsidAttribute(string clsid)
			{
			}
		}

		public enum ActiveXInvokeKind
		{
			MethodInvoke,
			PropertyGet,
			PropertySet
		}

		public class InvalidActiveXStateException : Exception
		{
			public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
				: base(string.Format("{0} ({1}) needs the ActiveX control, which does not exist.", name, kind))
			{
			}
		}

		/// <summary>
		/// Connects a sink to the source's connection point for eventInterface, until Disconnect.
		/// </summary>
		public class ConnectionPointCookie
		{
			private IConnectionPoint connectionPoint;
			private int cookie;

			public ConnectionPointCookie(object source, object sink, Type eventInterface)
			{
				Guid iid = eventInterface.GUID;
				((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out connectionPoint);
				connectionPoint.Advise(sink, out cookie);
			}

			public void Disconnect()
			{
				connectionPoint.Unadvise(cookie);
				Marshal.ReleaseComObject(connectionPoint);
			}
		}
	}
}
