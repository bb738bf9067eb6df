using System;

using FslWinusb;

namespace DeviceUpdater.Bootloader
{
    /// <summary>
    /// Loader back end over WinUSB: erases flash page by page, then writes and verifies 8-byte
    /// packets through vendor control transfers.
    /// </summary>
    class BL_FSWinUsb : BL_Base
    {
        private string m_strFormattedData = "";
        private bool m_fConnected;
        private bool m_fJM60;
        private uint m_uAddressBegin;
        private uint m_uAddressEnd;

        private const int PAGE_SIZE = 0x200; /*512*/

        // Commands
        const byte COMMAND_WRITE = 0x81;
        const byte COMMAND_DELETE = 0x82;
        const byte COMMAND_CHECKSUM = 0x83;
        const byte COMMAND_EXITTOBL = 0x84;
        const byte COMMAND_VERIFY = 0x87;
        const byte COMMAND_STATUS = 0x8F;

        const int MAX_TRIES = 20;

        private FslWinusb.FslWinusb.WINUSB_PIPE_INFORMATION sWinusb_ep0;
        private FslWinusb.FslWinusb.WINUSB_PIPE_INFORMATION sWinusb_ep1;
        private FslWinusb.FslWinusb.WINUSB_PIPE_INFORMATION sWinusb_ep2;
        private FslWinusb.FslWinusb.WINUSB_PIPE_INFORMATION sWinusb_ep3;

        public override string VID
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public override string PID
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Any earlier WinUSB handle is freed first, so a new instance always starts disconnected.
        /// </summary>
        public BL_FSWinUsb(ref StateHandler stateHandler, ref DeviceDLL.DLL_Interface device)
            : base(ref stateHandler, ref device)
        {
            FslWinusb.FslWinusb.usb_Free();
            m_fConnected = false;
        }

        /// <summary>
        /// Calling this again once connected does not reopen the device.
        /// </summary>
        public override bool Init()
        {
            // Open bootloader device
            if (!m_fConnected)
            {
                if (openDevice())
                {
                    m_fConnected = true;
                }
            }

            return m_fConnected;
        }

        public override void Free()
        {
            FslWinusb.FslWinusb.usb_Free();
            m_fConnected = false;
        }

        public override bool IsConnected()
        {
            return m_fConnected;
        }

        public override void Reset()
        {
            FslWinusb.FslWinusb.usb_ResetPipe(0);
            FslWinusb.FslWinusb.usb_ResetPipe(1);
            FslWinusb.FslWinusb.usb_ResetPipe(2);
            FslWinusb.FslWinusb.usb_ResetPipe(3);
        }

        private bool WinUSB_ControlIn(byte bCommand, ushort uValue, ushort uIndex, ushort uLength, byte[] rbBuffer)
        {
            FslWinusb.FslWinusb.WINUSB_SETUP_PACKET sSetupPkt;
            uint uiTransferLength = 0;

            // 0xC0 is a vendor, device-to-host control request; the device fills rbBuffer with up
            // to uLength bytes.
            sSetupPkt.RequestType = 0xC0;
            sSetupPkt.Request = bCommand;
            sSetupPkt.Index = uIndex;
            sSetupPkt.Length = uLength;
            sSetupPkt.Value = uValue;

            return FslWinusb.FslWinusb.usb_ControlTransfer(sSetupPkt, ref rbBuffer, uLength, ref uiTransferLength);
        }

        private bool WinUSB_ControlOut(byte bCommand, ushort uValue, ushort uIndex, ushort uLength, byte[] rbBuffer)
        {
            FslWinusb.FslWinusb.WINUSB_SETUP_PACKET sSetupPkt;
            uint uiTransferLength = 0;

            // 0x40 is a vendor, host-to-device control request; with uLength 0 only the setup
            // fields carry data.
            sSetupPkt.RequestType = 0x40;
            sSetupPkt.Request = bCommand;
            sSetupPkt.Index = uIndex;
            sSetupPkt.Length = uLength;
            sSetupPkt.Value = uValue;

            return FslWinusb.FslWinusb.usb_ControlTransfer(sSetupPkt, ref rbBuffer, uLength, ref uiTransferLength);
        }

        private bool fnWinusb_QueryPipe(byte bAltInterfaceNum, byte uIndex, ref FslWinusb.FslWinusb.WINUSB_PIPE_INFORMATION pipeInfo)
        {
            return FslWinusb.FslWinusb.usb_QueryPipe(bAltInterfaceNum, uIndex, ref pipeInfo);
        }

        public bool openDevice()
        {
            // 3 is the WinUSB PIPE_TRANSFER_TIMEOUT policy, which sets a per-pipe timeout in
            // milliseconds.
            uint uiPolicy = 3; // PIPE_TRANSFER_TIMEOUT

            CLogger.getInstance().writeLog("openDevice: Stage0 starting...", CLogger.LOGGING_LEVEL.UPDATE_INFO);

            bool retVal = false;
            uint uGuidDataA = 0xA54E04AD;
            FslWinusb.FslWinusb.GUID_APP guid;

            guid.DataA = (int)uGuidDataA;
            guid.DataB = 0xE06A;
            guid.DataC = 0x4A03;
            guid.Data0 = 0x95;
            guid.Data1 = 0xBB;
            guid.Data2 = 0x25;
            guid.Data3 = 0xAA;
            guid.Data4 = 0xCC;
            guid.Data5 = 0x4E;
            guid.Data6 = 0x6C;
            guid.Data7 = 0xCA;

            // The device is found by its interface GUID; Stage1 logs that it opened.
            retVal = FslWinusb.FslWinusb.usb_open_device(guid);
            if (true == retVal)
            {
                CLogger.getInstance().writeLog("openDevice: Stage1 success", CLogger.LOGGING_LEVEL.UPDATE_INFO);

                // The QueryPipe results are not checked; only the timeout policy on pipe 0 decides
                // success.
                fnWinusb_QueryPipe(0, 0, ref sWinusb_ep0);
                fnWinusb_QueryPipe(0, 1, ref sWinusb_ep1);
                fnWinusb_QueryPipe(0, 2, ref sWinusb_ep2);
                fnWinusb_QueryPipe(0, 3, ref sWinusb_ep3);

                // Sets a 1000 ms timeout for transfers on pipe 0.
                uint timeout_new = 1000;
                if (FslWinusb.FslWinusb.usb_SetPipePolicy(sWinusb_ep0.PipeId, uiPolicy, sizeof(uint), out timeout_new) == true)
                {
                    CLogger.getInstance().writeLog("openDevice: Stage2 success", CLogger.LOGGING_LEVEL.UPDATE_INFO);
                    return true;
                }
                else
                {
                    CLogger.getInstance().writeLog("openDevice: Stage2 failed!", CLogger.LOGGING_LEVEL.UPDATE_ERROR);
                }
            }
            else
            {
                CLogger.getInstance().writeLog("openDevice: usb_open_device failed!", CLogger.LOGGING_LEVEL.UPDATE_ERROR);
            }
            return false;
        }

        /// <summary>
        /// Order matters: parsing sets m_uAddressBegin for the erase, and the write must finish
        /// before verify reads it back. The first failure stops the sequence.
        /// </summary>
        public override bool Update()
        {
            // Format firmware data
            bool retVal = ProcessFirmwareData();
            if (retVal == true)
            {
                retVal = EraseFlash();
                if (retVal == true)
                {
                    retVal = ProgramFirmware(COMMAND_WRITE);
                    if (retVal == true)
                    {
                        retVal = ProgramFirmware(COMMAND_VERIFY);
                    }
                }
            }

            return retVal;
        }

        // Flash operations
        private bool EraseFlash()
        {
            if (!m_fConnected)
            {
                return false;
            }

            ushort uAddressPage;
            int iTries = 0;

            // The erase always runs up to 64000, whatever end address the parsed image gave.
            m_uAddressEnd = 64000;
            bool fSuccess;
            bool fStatus;

            // Progress is a 0..1 fraction of the address span; a begin address of 0 gives a step
            // of 1/64000.
            float p = 1.0f / (m_uAddressEnd - m_uAddressBegin);
            CLogger.getInstance().writeLog("EraseFlash: Erase flash starting...", CLogger.LOGGING_LEVEL.UPDATE_INFO);

            // Uses a 16-bit counter stepping by 512. The loop stops after the page at 64000
            // because the next value is still below 65536.
            for (uAddressPage = (ushort)m_uAddressBegin; uAddressPage <= (ushort)m_uAddressEnd; uAddressPage += PAGE_SIZE)
            {
                float value = (uAddressPage - m_uAddressBegin) * p;
                CLogger.getInstance().writeLog("EraseFlash: Erasing flash...", CLogger.LOGGING_LEVEL.UPDATE_INFO);
                stateHandler.DoProgress(value);

                ushort L = uAddressPage;
                // Each delete covers one 512-byte page, from L to L+511 inclusive.
                ushort H = (ushort)(uAddressPage + 511);
                // Pages at 0x1000 and 0x1800 erase from a later start, 0x10B0 and 0x1960. Hitting
                // either one marks the part as JM60.
                if (0x1000 == L)
                {
                    L = 0x10B0;
                    m_fJM60 = true;
                }
                else if (0x1800 == L)
                {
                    L = 0x1960;
                    m_fJM60 = true;
                }

                fSuccess = false;
                iTries = 0;
                // skip 0xF800 -> 0xF9FF
                if ((true != m_fJM60) || (L < 0xF800) || (L > 0xF9FF))
                {
                    byte[] null_data = new byte[8];
                    int i = 0;
                    // Up to 3 delete attempts. Each sent delete polls status up to MAX_TRIES
                    // times; a status byte of 0xFF means busy.
                    for (; !fSuccess && iTries < 3; iTries++)
                    {
                        if (true == WinUSB_ControlOut(COMMAND_DELETE, L, H, 0, null_data))
                        {
                            // Check if the device is busy
                            for (i = 0; i < MAX_TRIES && !fSuccess; i++)
                            {
                                null_data[0] = 0;
                                fStatus = WinUSB_ControlIn(COMMAND_STATUS, 0, 0, 1, null_data);
                                if ((fStatus == true) && (0xff != null_data[0]))
                                {
                                    fSuccess = true;
                                    i = 0;
                                }
                            }
                        }
                    }
                    // A page that is still not erased stops the erase.
                    if (!fSuccess)
                    {
                        break;
                    }
                }
            }

            // Set status: only a loop that ran past the last page erased every page.
            if (uAddressPage > m_uAddressEnd)
            {
                CLogger.getInstance().writeLog("EraseFlash: Erase finished", CLogger.LOGGING_LEVEL.UPDATE_INFO);

            }
            else
            {
                CLogger.getInstance().writeLog("EraseFlash: Erase failed!", CLogger.LOGGING_LEVEL.UPDATE_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// VB-style Mid: start and length are clamped to the string, so out-of-range input returns
        /// a shorter or empty string and does not throw.
        /// </summary>
        private static string Mid(string strSource, int iStart, int iLength)
        {
            int strSource_Length = strSource.Length;

            int iStartIndex = iStart > strSource_Length ? strSource_Length : iStart;

            int iLengthIndex = (iStartIndex + iLength) > strSource_Length ? (strSource_Length - iStartIndex) : iLength;

            return strSource.Substring(iStartIndex, iLengthIndex);
        }

        /// <summary>
        /// Turns S1 records into space-separated packets written as hex text: count, start address,
        /// end address, then up to 8 data bytes.
        /// </summary>
        private bool ProcessFirmwareData()
        {
            uint iLines = device.GetFWNumLines();
            float p;

            if (iLines == 0)
            {
                return false;
            }
            uint uValueH;
            uint uValueL;
            uint uAddrH;
            uint uAddrL;

            // Progress uses the line count; zero lines have already returned false, so there is no
            // divide by zero.
            p = 1.0f / iLines;

            // Reset on each call, but m_uAddressBegin is not reset, so it keeps the first S1
            // address seen since the object was built.
            m_strFormattedData = "";  // Start with empty string

            for (uint i = 0; i < iLines; i++)
            {
                stateHandler.DoProgress(i * p);

                string sLine = device.GetFWLine(i);
                if (null == sLine)
                {
                    return false;
                }

                // Process data only if line is valid
                if ((sLine != "") && ("S1" == Mid(sLine, 0, 2)))
                {
                    // Extract address starting point for this line
                    uAddrH = Convert.ToUInt32((Mid(sLine, 4, 2)), 16); // MSB
                    uAddrL = Convert.ToUInt32((Mid(sLine, 6, 2)), 16); // LSB
                    uint uBaseAddress = (uAddrH * 256) + uAddrL;
                    uint uAddress = uBaseAddress;

                    if (m_uAddressBegin == 0)
                    {
                        m_uAddressBegin = uBaseAddress;
                    }

                    uint uProcessedBytes = 0;
                    // Skips "S1", the count and the address (8 chars) and drops the 2-char
                    // checksum. For S1 13 0000 ..., the 16 data bytes start at index 8.
                    string sData = Mid(sLine, 8, (sLine.Length) - 10); // Get payload and discard checksum
                    string sBytes = "";
                    while (sData.Length > 0)
                    {
                        sBytes = sBytes + Mid(sData, 0, 2); // Get byte
                        sData = Mid(sData, 2, sData.Length); // Remove parsed data
                        uAddress++;
                        uProcessedBytes++;

                        // Example: 16 bytes at 0x1000 give "0810001007" plus data, then
                        // "0810081.0F" style packets; the end address is inclusive.
                        if (uProcessedBytes >= 8) // Send 8 bytes at a time
                        {
                            uValueH = uBaseAddress / 256;
                            uValueL = uBaseAddress % 256;
                            uAddrH = (uAddress - 1) / 256;
                            uAddrL = (uAddress - 1) % 256;

                            m_strFormattedData += string.Format("{0:X2}", uProcessedBytes);
                            m_strFormattedData += string.Format("{0:X2}", uValueH);
                            m_strFormattedData += string.Format("{0:X2}", uValueL);
                            m_strFormattedData += string.Format("{0:X2}", uAddrH);
                            m_strFormattedData += string.Format("{0:X2}", uAddrL);
                            // ToUpper is applied to the header only, before the data bytes are
                            // appended, so data keeps its case from the file.
                            m_strFormattedData = m_strFormattedData.ToUpper();
                            m_strFormattedData = m_strFormattedData + sBytes + " ";

                            uBaseAddress = uAddress;
                            // m_uAddressEnd ends up one past the last byte parsed.
                            m_uAddressEnd = uAddress;

                            uProcessedBytes = 0;
                            sBytes = "";
                        }
                    }

                    // A record whose length is not a multiple of 8 ends in one shorter packet.
                    if (uProcessedBytes > 0) // Check if line hasn't finished processing
                    {
                        uValueH = uBaseAddress / 256;
                        uValueL = uBaseAddress % 256;
                        uAddrH = (uAddress - 1) / 256;
                        uAddrL = (uAddress - 1) % 256;

                        m_strFormattedData += string.Format("{0:X2}", uProcessedBytes);
                        m_strFormattedData += string.Format("{0:X2}", uValueH);
                        m_strFormattedData += string.Format("{0:X2}", uValueL);
                        m_strFormattedData += string.Format("{0:X2}", uAddrH);
                        m_strFormattedData += string.Format("{0:X2}", uAddrL);
                        m_strFormattedData = m_strFormattedData.ToUpper();
                        m_strFormattedData = m_strFormattedData + sBytes + " ";

                        uBaseAddress = uAddress;
                        m_uAddressEnd = uAddress;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sends every packet with bCommand, which is either write or verify, and polls the device
        /// status after each one.
        /// </summary>
        private bool ProgramFirmware(byte bCommand)
        {
            if (!m_fConnected)
            {
                return false;
            }

            uint uAddressH;
            uint uAddressL;
            uint uBytes;
            byte[] uData = new byte[8];
            byte[] uStatus = new byte[8];
            string sPacket;
            bool fStatus = true;
            int iTries = 0;
            // Progress runs from the first image address to 0xFC00.
            ushort L_max = 0xFC00;   // 64512
            ushort L_min = (ushort)m_uAddressBegin;

            if (COMMAND_VERIFY == bCommand)
            {
                stateHandler.DoEvent(eEvent.EVENT_VERIFY_FIRMWARE_START);
            }
            else
            {
                stateHandler.DoEvent(eEvent.EVENT_DOWNLOAD_DATA_START);
            }

            float p = 1.0f / (L_max - L_min);

            // Works on a copy, so the formatted data is still there for the verify pass that
            // follows the write.
            string strData = string.Copy(m_strFormattedData);
            while (strData.Length > 2)
            {
                sPacket = "";
                int iIndex = strData.IndexOf(" ");
                if (iIndex != 0)
                {
                    sPacket = Mid(strData, 0, iIndex);
                    strData = Mid(strData, iIndex + 1, strData.Length);
                }

                uBytes = Convert.ToUInt32((Mid(sPacket, 0, 2)), 16);
                uAddressH = Convert.ToUInt32((Mid(sPacket, 2, 2)), 16) * 256;
                uAddressH += Convert.ToUInt32((Mid(sPacket, 4, 2)), 16);
                uAddressL = Convert.ToUInt32((Mid(sPacket, 6, 2)), 16) * 256;
                uAddressL += Convert.ToUInt32((Mid(sPacket, 8, 2)), 16);

                float v = (uAddressH - L_min) * p;
                stateHandler.DoProgress(v);

                // skip 0xF800 -> 0xF9FF
                if ((true != m_fJM60) || (uAddressH < 0xF800) || (uAddressH > 0xF9FF))
                {
                    // Set default values
                    for (int i = 0, j = uData.Length; i < j; i++)
                        uData[i] = 255;

                    for (int i = 0; i < uBytes; i++)
                    {
                        string sData = Mid(sPacket, (i * 2) + 10, 2);
                        if (sData != "")
                        {
                            uData[i] = Byte.Parse(sData, System.Globalization.NumberStyles.AllowHexSpecifier);
                        }
                    }
                    iTries = 0;
                    fStatus = false;
                    while (iTries < 3)
                    {
                        // With a short packet, status is set true ahead of time; a failed send
                        // still clears it.
                        if (uBytes < 8)
                        {
                            fStatus = true;
                        }
                        // This branch only applies when bCommand is COMMAND_STATUS, which Update
                        // never passes.
                        if ((COMMAND_STATUS == bCommand) && (uAddressL >= L_max))
                        {
                            fStatus = true;
                            strData = "";
                            break;
                        }

                        if (WinUSB_ControlOut(bCommand, (ushort)uAddressH, (ushort)uAddressL, (ushort)uBytes, uData))
                        {
                            int i;
                            // Polls every 10 ms until the status byte is not 0xFF. After MAX_TRIES
                            // polls, about 200 ms, the packet counts as failed.
                            for (i = 0; i < MAX_TRIES; i++)
                            {
                                fStatus = WinUSB_ControlIn(COMMAND_STATUS, 0, 0, 1, uStatus);
                                if ((fStatus == true) && (0xff != uStatus[0]))
                                {
                                    break;
                                }
                                System.Threading.Thread.Sleep(10);
                            }
                            if (i >= MAX_TRIES)
                            {
                                fStatus = false;
                                break;
                            }
                        }
                        else
                        {
                            iTries++;
                            fStatus = false;
                            System.Threading.Thread.Sleep(10);
                        }

                        // A sent packet ends the loop; a failed send is tried again, three times
                        // in all.
                        if (fStatus)
                        {
                            break;
                        }
                    }
                    if (false == fStatus)
                    {
                        break;
                    }
                }
            }

            // Success needs a good last status and all data used up.
            if ((fStatus) && (strData.Length < 2))
            {
                if (COMMAND_VERIFY == bCommand)
                {
                    CLogger.getInstance().writeLog("ProgramFirmware: Verification completed", CLogger.LOGGING_LEVEL.UPDATE_INFO);
                    // After a good verify, the device is told to leave the loader, given a second
                    // to re-enumerate, and the handle is freed.
                    fStatus = WinUSB_ControlOut(COMMAND_EXITTOBL, 0, 0, 1, uStatus);
                    System.Threading.Thread.Sleep(1000);
                    this.Free();
                }
                else
                {
                    CLogger.getInstance().writeLog("ProgramFirmware: Download completed", CLogger.LOGGING_LEVEL.UPDATE_INFO);
                }
                return true;
            }
            else
            {
                // On failure, the handle is freed after a 1000 ms wait, so Init must be called
                // again before any retry.
                System.Threading.Thread.Sleep(1000);
                this.Free();
                return false;
            }

        }
    }
}
