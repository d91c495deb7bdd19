// Stand-in for the com.google.zxing port's luminance source: one grey value per sbyte, rows
// top-down, read by ZXing.Net.
namespace com.google.zxing.common
{
	public class GreyLuminanceSource : ZXing.LuminanceSource
	{
		private readonly byte[] grey;

		public GreyLuminanceSource(sbyte[] data, int width, int height) : base(width, height)
		{
			grey = new byte[width * height];
			System.Buffer.BlockCopy(data, 0, grey, 0, grey.Length);
		}

		public override byte[] getRow(int y, byte[] row)
		{
			if (row == null || row.Length < Width)
				row = new byte[Width];
			System.Buffer.BlockCopy(grey, y * Width, row, 0, Width);
			return row;
		}

		public override byte[] Matrix
		{
			get { return grey; }
		}
	}
}
