/*
 * Stand-in for the WinUSB wrapper FslWinusb and for the JM60 bootloader device behind it, which
 * can't be had here. It holds the device's 64 KiB flash in memory and answers the vendor control
 * requests that BL_FSWinUsb sends: 0x82 erases Value..Index to 0xFF, 0x81 writes the Length bytes at
 * Value, 0x87 compares them with the flash, 0x84 leaves the loader; the IN request 0x8F answers the
 * status byte, 0xFF after a compare that found a difference, else 0. Like a flaky link, the next
 * iFailures transfers of request bFailingRequest fail.
 */
using System;

namespace FslWinusb
{
    public class FslWinusb
    {
        public struct GUID_APP
        {
            public int DataA;
            public ushort DataB;
            public ushort DataC;
            public byte Data0, Data1, Data2, Data3, Data4, Data5, Data6, Data7;
        }

        public struct WINUSB_SETUP_PACKET
        {
            public byte RequestType;
            public byte Request;
            public ushort Value;
            public ushort Index;
            public ushort Length;
        }

        public struct WINUSB_PIPE_INFORMATION
        {
            public byte PipeId;
        }

        public static byte[] flash = NewFlash();
        public static byte bFailingRequest;
        public static int iFailures;
        private static bool fOpen;
        private static byte bStatus;

        private static byte[] NewFlash()
        {
            byte[] memory = new byte[0x10000];
            for (int i = 0; i < memory.Length; i++)
                memory[i] = 0xFF;
            return memory;
        }

        public static bool usb_open_device(GUID_APP guid)
        {
            fOpen = true;
            return true;
        }

        public static void usb_Free()
        {
            fOpen = false;
        }

        public static bool usb_QueryPipe(byte bAltInterfaceNum, byte bIndex, ref WINUSB_PIPE_INFORMATION pipeInfo)
        {
            pipeInfo.PipeId = bIndex;
            return fOpen;
        }

        /// <summary>
        /// The stand-in's transfers complete at once, so it keeps no timeout: it answers 0.
        /// </summary>
        public static bool usb_SetPipePolicy(byte bPipeId, uint uPolicy, uint uValueLength, out uint uValue)
        {
            uValue = 0;
            return fOpen;
        }

        public static bool usb_ResetPipe(byte bPipeId)
        {
            return fOpen;
        }

        public static bool usb_ControlTransfer(WINUSB_SETUP_PACKET setupPacket, ref byte[] buffer, uint uBufferLength, ref uint uLengthTransferred)
        {
            if (!fOpen)
                return false;
            if (setupPacket.Request == bFailingRequest && iFailures > 0)
            {
                iFailures--;
                return false;
            }

            if (setupPacket.RequestType == 0xC0 && setupPacket.Request == 0x8F)
            {
                buffer[0] = bStatus;
                uLengthTransferred = 1;
                return true;
            }
            if (setupPacket.RequestType != 0x40)
                return false;

            bStatus = 0;
            switch (setupPacket.Request)
            {
                case 0x82:
                    for (int i = setupPacket.Value; i <= setupPacket.Index; i++)
                        flash[i] = 0xFF;
                    break;
                case 0x81:
                    Array.Copy(buffer, 0, flash, setupPacket.Value, setupPacket.Length);
                    break;
                case 0x87:
                    for (int i = 0; i < setupPacket.Length; i++)
                        if (flash[setupPacket.Value + i] != buffer[i])
                            bStatus = 0xFF;
                    break;
                case 0x84:
                    fOpen = false;
                    break;
                default:
                    return false;
            }
            uLengthTransferred = setupPacket.Length;
            return true;
        }
    }
}
