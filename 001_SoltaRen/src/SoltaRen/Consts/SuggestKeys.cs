/*
 * Single-bit flags that can be combined with |, from Pin (1) up to ManualInput (512). Other is -1,
 * which has every bit set, so Other & Pin equals Pin.
 */
namespace SoltaRen.Consts
{
    public static class SuggestKeys
    {
        // SuggestManagerの一括更新で使うキー
        public const int Other = -1;
        public const int ManualInput = 1 << 9;

        public const int Pin = 1 << 0;
        public const int ModelCode = 1 << 1;
        public const int ModelName = 1 << 2;

        public const int SerialNumber = 1 << 3;

        public const int CustomerCode = 1 << 4;
        public const int CustomerName = 1 << 5;
        public const int CustomerAdNumber = 1 << 6;

        public const int OrderNo = 1 << 7;

        public const int PartsNo = 1 << 8;
    }
}
