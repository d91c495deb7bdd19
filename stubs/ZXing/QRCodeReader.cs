// Stand-in for the com.google.zxing port's QR reader that Qrscanner calls: decode(grey sbytes,
// width, height) hands on to ZXing.Net's QR reader and throws when the frame holds no code.
using com.google.zxing.common;

namespace com.google.zxing
{
	public class Result
	{
		public string Text { get; private set; }

		public Result(string text)
		{
			Text = text;
		}
	}
}

namespace com.google.zxing.qrcode
{
	public class QRCodeReader
	{
		public Result decode(sbyte[] data, int width, int height)
		{
			ZXing.BinaryBitmap bitmap = new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new GreyLuminanceSource(data, width, height)));
			ZXing.Result result = new ZXing.QrCode.QRCodeReader().decode(bitmap);
			if (result == null)
				throw new System.Exception("No QR code found");
			return new Result(result.Text);
		}
	}
}
