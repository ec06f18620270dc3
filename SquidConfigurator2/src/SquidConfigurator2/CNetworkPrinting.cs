/*
 * Prints a list of modems as a two-column table: role and name on the left, and network, SIM card
 * and server or device settings on the right. Each modem gets a block ten font lines tall.
 * OnBeginPrint supplies the body font that OnPrintPage relies on, so a print run must pass through
 * OnBeginPrint first. OnPrintPage is called once per page and keeps mCurrentPage and mCurrentRow
 * between calls, so each page resumes at the first modem not yet drawn; with 40 lines per page
 * that is four modems per page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using TalveVio;

namespace SquidConfigurator2
{
    class CNetworkPrinting : PrintDocument
    {
        PageSettings mPageSettings = new PageSettings();
       /// <summary>
       /// Fixed at two by the constructor; m_nColBounds holds one width per column.
       /// </summary>
       int mColumns;
        int mRows;
        DataGrid dataGrid = new DataGrid();
        Font mPrintFont;
        bool mInitialized;
        int m_nLinesPerPage;
        int m_nTotalPages;
        /// <summary>
        /// Column widths in page units, set once on the first drawn page; the first width must
        /// match the 200 used for the divider lines.
        /// </summary>
        int[] m_nColBounds;

        List<Modem> mModemsModel;
        /// <summary>
        /// Page counter and index of the next modem to draw; both persist across OnPrintPage calls
        /// and are not reset in OnBeginPrint.
        /// </summary>
        int mCurrentPage;
        int mCurrentRow;


        public CNetworkPrinting(List<Modem> modemsModel)
        {
            mModemsModel = modemsModel;
            mColumns = 2;
            // mRows is the modem count; a null list throws here.
            mRows = modemsModel.Count;

        }


        protected override void OnBeginPrint(PrintEventArgs ev)
        {
            base.OnBeginPrint(ev);
            
            // The font is built only once per instance and reused for every page and later print
            // runs.
            if (mPrintFont == null)
            {
                mPrintFont = new Font("Times New Roman", 14);
            }

        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // Mono's print surface places text in points but shapes in 1/100 inch, and keeps one
            // Graphics for all pages; draw all in points and scale each page back.
            if (Type.GetType("Mono.Runtime") != null)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ResetTransform();
                // Drawing coordinates below are hundredths of an inch; scaling by 0.72 turns 100
                // of them into 72 points, which is one inch.
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            int nLeft, nTop;
            Rectangle recBounds = new Rectangle();

            //Определяем лев.верхний угол печати
            nLeft = e.MarginBounds.Left;
            nTop = e.MarginBounds.Top;

            // Runs only on the first page that draws; an early return below leaves mInitialized
            // false.
            if (!mInitialized) //не инициализировали 
            {
                m_nLinesPerPage = 40;
                // Each modem uses 10 lines, so the page count is ceil(10 * modems / 40); for
                // example 9 modems give 90 / 40 = 2.25, rounded up to 3 pages.
                m_nTotalPages = (int)Math.Ceiling(10f * mRows / m_nLinesPerPage);//Количество страниц под печать
                m_nColBounds = new int[mColumns];//по колонкам определяем границы
                m_nColBounds[0] = 200;
                // The second column takes the rest of the margin width, so the two columns
                // together span it exactly.
                m_nColBounds[1] = e.MarginBounds.Width - 200;

                //Если в окне выведения печати были заданы конкретные границы, то заполняем только по выведеным границам.
                if (PrinterSettings.PrintRange == PrintRange.SomePages)
                {
                    // For a page range, whole pages of 40 lines (4 modems) are skipped until the
                    // page before FromPage is reached.
                    while(mCurrentPage < PrinterSettings.FromPage -1)//в общих страницах выводим только заранних отобранные
                    { //записи
                        // Each skipped page advances 4 modems; with FromPage 3 the loop runs
                        // twice, leaving mCurrentRow 8 and mCurrentPage 2, and the increment below
                        // makes this page 3.
                        mCurrentRow +=m_nLinesPerPage / 10; //Пропускаем строки
                        mCurrentPage++; //переходим на отображение следующей страницы
                        if(mCurrentRow > mRows) //мы прошли границы
                        {
                            // Returning here draws nothing and leaves HasMorePages false, which
                            // ends the job.
                            return;
                        }
                    }
                    if(mCurrentPage >PrinterSettings.ToPage) //Если мы следующий раз попадём в границы печати, то не выводим
                    
                    //больше записи
                    {
                        return;
                    }


                } 
                mInitialized = true;
            }

           
            mCurrentPage++;

            Font myfont = new Font("Times New Roman", 18);
                    // Centres the title across the full page width and places it one font height
                    // plus 10 units above the top margin.
                    e.Graphics.DrawString("Параметри налаштування модемів", myfont, Brushes.Black,
                    (int)((e.PageBounds.Right - e.PageBounds.Left) / 2 - e.Graphics.MeasureString("Параметри налаштування модемів", myfont).Width / 2),
                    e.MarginBounds.Top - myfont.GetHeight(e.Graphics) - 10);
            myfont.Dispose();


            //Выводим имя страницы и колонтитул
            string sPageNo = "Сторінка " + mCurrentPage.ToString()
                        + " з " + m_nTotalPages.ToString();
            // The page number is right-aligned at the bottom margin, below the table area.
            e.Graphics.DrawString(sPageNo, mPrintFont, Brushes.Black, e.MarginBounds.Right -
            e.Graphics.MeasureString(sPageNo, mPrintFont).Width, e.MarginBounds.Bottom);
            //Рисуем хедер таблицы
            recBounds.X = e.MarginBounds.Left;
            recBounds.Y = nTop;
            recBounds.Width = e.MarginBounds.Width;
            recBounds.Height = ((int)mPrintFont.GetHeight(e.Graphics));
            e.Graphics.DrawRectangle(Pens.Black, recBounds);

            // This divider at 200 lines up with m_nColBounds[0]; changing one needs the other
            // changed too.
            e.Graphics.DrawLine(Pens.Black, recBounds.X + 200, recBounds.Y, recBounds.X + 200, recBounds.Y + recBounds.Height);

            for (int i = 0; i < mColumns; i++)
            {
                recBounds.X = nLeft;
                recBounds.Y = nTop;
                recBounds.Width = m_nColBounds[i];
                recBounds.Height = (int)mPrintFont.GetHeight(e.Graphics);
                if (i == 0)
                    e.Graphics.DrawString("Роль", mPrintFont, Brushes.Black, recBounds);
                else
                    e.Graphics.DrawString("Параметри", mPrintFont, Brushes.Black, recBounds);
                //Увеличиение координат отрисовки

                nLeft += m_nColBounds[i];


            }

            nLeft = e.MarginBounds.Left;
            // Modem blocks start one header line below the top margin.
            nTop += (int)mPrintFont.GetHeight(e.Graphics);


            // If the loop runs past the last modem without reaching a page break, HasMorePages
            // keeps its default false and the job ends.
            for (int i = mCurrentRow; i < mRows; i++)
            {

                // True when i reaches 4 * mCurrentPage: on page 1 it stops at i = 4 after modems 0
                // to 3 are drawn, and mCurrentRow = 4 makes page 2 resume there.
                if ((10*i - (mCurrentPage-1) * m_nLinesPerPage) == m_nLinesPerPage)
                {
                    mCurrentRow = i;
                    // A page range ends at its last page.
                    e.HasMorePages = PrinterSettings.PrintRange != PrintRange.SomePages || mCurrentPage < PrinterSettings.ToPage;
                    return;

                }

                recBounds.X = e.MarginBounds.Left;
                recBounds.Y = nTop;
                recBounds.Width = e.MarginBounds.Width;
                // Every modem's block is ten font lines tall, however much text it holds.
                recBounds.Height = 10*(int)mPrintFont.GetHeight(e.Graphics);
                e.Graphics.DrawRectangle(Pens.Black, recBounds);

                e.Graphics.DrawLine(Pens.Black, recBounds.X + 200, recBounds.Y, recBounds.X + 200, recBounds.Y + recBounds.Height);
                //Пишем столлбцы
                for (int j = 0; j < mColumns; j++)
                {
                    recBounds.X = nLeft;
                    recBounds.Y = nTop;
                    recBounds.Width = m_nColBounds[j];
                    recBounds.Height = 10 * (int)mPrintFont.GetHeight(e.Graphics);
                    if (j == 0)
                    {
                        e.Graphics.DrawString(mModemsModel[i].Role + " (" + mModemsModel[i].Name + ") ", mPrintFont, Brushes.Black, recBounds);
                    }
                    else
                    {
                        // The "\n\r" separators are turned into plain newlines just before
                        // drawing; the four spaces indent the sub-items.
                        string s_params = "Налаштування інтернету:" + "\n\r    " + "Точка доступу: " + mModemsModel[i].NetworkSettings.Apn + "\n\r    ";
                        s_params += "Логін: " + mModemsModel[i].NetworkSettings.Login + "\n\r    ";
                        s_params += "Пароль: " + mModemsModel[i].NetworkSettings.Password + "\n\r";

                        s_params += "Налаштування SIM карти:" + "\n\r    ";
                        s_params += "Номер телефону карти: " + mModemsModel[i].SimCardSettings.TelNumber + "\n\r    ";
                        s_params += "PIN код: " + mModemsModel[i].SimCardSettings.PinCode + "\n\r";

                        // Before any wrapping, a server's text runs to exactly 10 lines (internet
                        // header, APN, login, password, SIM header, phone, PIN, server header, IP,
                        // port) and fills its block; a client's runs to 8 lines and ends with its
                        // device list, each device followed by a comma.
                        if (mModemsModel[i].Role == Role.Client)
                        {
                            s_params += "Підключені прилади: ";
                            for (int k = 0; k < mModemsModel[i].ConnectedDevices.Count; k++)
                            {
                                s_params += mModemsModel[i].ConnectedDevices[k] + ",";
                            }
                            
                        }
                        else
                        {
                            s_params += "Налаштування серверу:" + "\n\r    ";
                            
                            s_params += "IP адреса: " + mModemsModel[i].IpAddress + "\n\r    ";
                            s_params += "порт: " + mModemsModel[i].ServerPort;
                        }
                        
                        e.Graphics.DrawString(s_params.Replace("\n\r", "\n"), mPrintFont, Brushes.Black, recBounds);
                    }
                    nLeft += m_nColBounds[j];

                }

                nLeft = e.MarginBounds.Left;
                // Moves down one ten-line block; four blocks fill the 40 lines the page count
                // assumes.
                nTop += 10 * ((int)mPrintFont.GetHeight(e.Graphics));

            }
        }
    }
}
