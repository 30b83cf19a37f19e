using System;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libbkeeda
{
    /// <summary>
    /// ChxBKEFilePathのラッパー
    /// </summary>
    class FilePathObject : IDisposable
    {
        /// <summary>
        /// プロジェクトの参照数
        /// </summary>
        int count;

        /// <summary>
        /// パス取得用
        /// </summary>
        ChxBKEFilePath filePath;

        /// <summary>
        /// 構築
        /// </summary>
        /// <param name="filePath">ファイルパスオブジェクト</param>
        public FilePathObject(ChxBKEFilePath filePath)
        {
            this.filePath = filePath;

            // The object starts with one reference, the one held by whoever created it.
            count = 1;
        }

        /// <summary>
        /// 参照している回数の取得setアクセサ
        /// </summary>
        public int Count { get { return count; } set { count = value; } }

        /// <summary>
        /// パス取得
        /// </summary>
        public ChxBKEFilePath FilePath { get { return filePath; } }

        #region IDisposable メンバ
        /// <summary> 
        /// IDisposableインタフェース用処理 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalizeを抑止する 
            GC.SuppressFinalize(this);
        }

        /// <summary> 
        /// 終了処理 
        /// </summary>
        /// <param name="disposing">
        /// 明示的に破棄するかどうか 
        /// true:明示的に解放（マネージドリソース、アンマネージドリソースを解放） 
        ///false:ファイナライザからの解放要求（アンマネージドリソースのみ解放）
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the wrapped object; a false call releases nothing.
            if (disposing)
            {
                //インスタンス解放
                if (filePath != null)
                {
                    // The wrapped path is released whatever Count holds; Count is not consulted
                    // here.
                    filePath.Dispose();
                    // Clearing the field makes a second Dispose call a no-op.
                    filePath = null;
                }
            }
        }

        #endregion
    }
}
