/*
 * Keeps one row of ldp_margem_contribuicao_temp in memory and moves it to and from the database
 * through a DbAcesso instance. A caller sets the seven key properties (CodEstabel, NrNotaFis,
 * Serie, NrSeqFat, ItCodigo, NatOperacao, Sequencia) and the value properties. It then calls
 * Incluir, Modificar or Excluir with the connection name in Banco; each one clears Erros, runs
 * Validar and then sends a parameterized statement. Localizar reads the row that matches the key
 * and copies it back into the properties. Localizar or Pesquisa must run before Modificar, because
 * Validar checks the DataSet those searches leave behind. The database methods report failure
 * through a false or null return and a message in Erros.
 */
using System;
using System.Data;
//**************************************
//Classe MargemContribuicao(Tabela: ldp_margem_contribuicao_temp)
//**************************************
using dba;
namespace Tabelas
{
    public class MargemContribuicao
    {
        //Atributos de Banco de Dados
        private String Sql = "";
        /// <summary>
        /// One database helper per instance; values are handed to it with addParam before
        /// execQueryUpdate, and its Erros list is read after every call to detect failure.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Result of the last Localizar or Pesquisa; Validar reads it for Modificar, so it must
        /// hold at least one row before an update is allowed.
        /// </summary>
        private DataSet DsMargemContribuicao = new DataSet();
        /// <summary>
        /// Messages of the current operation, cleared at the start of each public database method;
        /// the public methods copy only the first DbAcesso error, while Validar copies them all.
        /// </summary>
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        /// <summary>
        /// Conversion helpers that CarregaAtributos uses to turn DataRow values into strings, ints,
        /// decimals and dates.
        /// </summary>
        private Util.Funcoes Funcoes = new Util.Funcoes();
        //Atributos
        private decimal _recLiquida = 0;
        private decimal _cpv = 0;
        private decimal _bonific = 0;
        private decimal _promotores = 0;
        private decimal _frete = 0;
        private decimal _logistica = 0;
        private decimal _comissao = 0;
        private decimal _royalt = 0;
        private decimal _df = 0;
        /// <summary>
        /// Key text fields start empty; Validar and Localizar call Replace on them, so setting one
        /// to null makes those methods throw NullReferenceException.
        /// </summary>
        private string _codEstabel = "";
        private string _nrNotaFis = "";
        private string _serie = "";
        private string _itCodigo = "";
        private string _natOperacao = "";
        /// <summary>
        /// NrSeqFat and Sequencia are the numeric parts of the seven-column key; the other int
        /// codes are only written by INSERT and UPDATE and are never used to find a row.
        /// </summary>
        private int _nrSeqFat = 0;
        private int _codEmitente = 0;
        private int _codCanal = 0;
        private int _codRegiao = 0;
        private int _codArea = 0;
        private int _codSubCanal = 0;
        private int _codSetor = 0;
        /// <summary>
        /// Left uninitialized, so it holds DateTime.MinValue until it is set or loaded by
        /// Localizar.
        /// </summary>
        private DateTime _dtEmisNota;
        private int _sequencia = 0;

        /*
		Incluir
		*/
        public Boolean Incluir(String Banco)
        {
            // Validar clears the list again, so messages from an earlier call never mix with this
            // one.
            Erros.Clear();
            // Validar with add runs a SELECT on the full seven-column key and refuses the insert
            // if a row already exists.
            if (!Validar("add", Banco)) return false;
            // Each @name placeholder here must have a matching addParam call below, or the
            // statement has an unbound parameter.
            Sql = "INSERT INTO ldp_margem_contribuicao_temp (" +
                   "CodEstabel," +
                   "NrNotaFis," +
                   "Serie," +
                   "NrSeqFat," +
                   "Sequencia," +
                   "ItCodigo," +
                   "NatOperacao," +
                   "RecLiquida," +
                   "Cpv," +
                   "Bonific," +
                   "Promotores," +
                   "Frete," +
                   "Logistica," +
                   "Comissao," +
                   "Royalt," +
                   "Df," +
                   "CodEmitente," +
                   "CodCanal," +
                   "CodRegiao," +
                   "CodArea," +
                   "CodSubCanal," +
                   "CodSetor," +
                   "DtEmisNota" +
                   ") " +
                   "     VALUES                 (" +
                   "@CodEstabel," +
                   "@NrNotaFis," +
                   "@Serie," +
                   "@NrSeqFat," +
                   "@Sequencia," +
                   "@ItCodigo," +
                   "@NatOperacao," +
                   "@RecLiquida," +
                   "@Cpv," +
                   "@Bonific," +
                   "@Promotores," +
                   "@Frete," +
                   "@Logistica," +
                   "@Comissao," +
                   "@Royalt," +
                   "@Df," +
                   "@CodEmitente," +
                   "@CodCanal," +
                   "@CodRegiao," +
                   "@CodArea," +
                   "@CodSubCanal," +
                   "@CodSetor," +
                   "@DtEmisNota) ";
            // Values travel as parameters rather than being spliced into the text, so no quote
            // escaping is needed here, unlike the SELECTs built in Validar and Localizar.
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrSeqFat", NrSeqFat);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@RecLiquida", RecLiquida);
            dbAcess.addParam("@Cpv", Cpv);
            dbAcess.addParam("@Bonific", Bonific);
            dbAcess.addParam("@Promotores", Promotores);
            dbAcess.addParam("@Frete", Frete);
            dbAcess.addParam("@Logistica", Logistica);
            dbAcess.addParam("@Comissao", Comissao);
            dbAcess.addParam("@Royalt", Royalt);
            dbAcess.addParam("@Df", Df);
            dbAcess.addParam("@CodEmitente", CodEmitente);
            dbAcess.addParam("@CodCanal", CodCanal);
            dbAcess.addParam("@CodRegiao", CodRegiao);
            dbAcess.addParam("@CodArea", CodArea);
            dbAcess.addParam("@CodSubCanal", CodSubCanal);
            dbAcess.addParam("@CodSetor", CodSetor);
            dbAcess.addParam("@DtEmisNota", DtEmisNota);
            dbAcess.addParam("@Sequencia", Sequencia);

            // The helper signals failure through its Erros list, so the count is checked right
            // after the call.
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                // Only the first helper error is copied, prefixed with the class and method name.
                Erros.Add("MargemContribuicao.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /*
		Modificar
		*/
        public Boolean Modificar(String Banco)
        {
            Erros.Clear();
            // Validar with mod only checks that DsMargemContribuicao holds a row from an earlier
            // Localizar or Pesquisa; it does not compare that row's key with the current
            // properties.
            if (!Validar("mod", Banco)) return false;
            // The seven key columns appear only in WHERE, so they pick the row and are never
            // changed by this update; that is why NatOperacao and Sequencia are not in SET.
            Sql = "UPDATE ldp_margem_contribuicao_temp SET " +
                   "RecLiquida=@RecLiquida," +
                   "Cpv=@Cpv," +
                   "Bonific=@Bonific," +
                   "Promotores=@Promotores," +
                   "Frete=@Frete," +
                   "Logistica=@Logistica," +
                   "Comissao=@Comissao," +
                   "Royalt=@Royalt," +
                   "Df=@Df," +
                   "CodEmitente=@CodEmitente," +
                   "CodCanal=@CodCanal," +
                   "CodRegiao=@CodRegiao," +
                   "CodArea=@CodArea," +
                   "CodSubCanal=@CodSubCanal," +
                   "CodSetor=@CodSetor," +
                   "DtEmisNota=@DtEmisNota " +
                   " WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie AND NrSeqFat=@NrSeqFat AND ItCodigo=@ItCodigo AND NatOperacao=@NatOperacao AND Sequencia=@Sequencia";
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrSeqFat", NrSeqFat);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@RecLiquida", RecLiquida);
            dbAcess.addParam("@Cpv", Cpv);
            dbAcess.addParam("@Bonific", Bonific);
            dbAcess.addParam("@Promotores", Promotores);
            dbAcess.addParam("@Frete", Frete);
            dbAcess.addParam("@Logistica", Logistica);
            dbAcess.addParam("@Comissao", Comissao);
            dbAcess.addParam("@Royalt", Royalt);
            dbAcess.addParam("@Df", Df);
            dbAcess.addParam("@CodEmitente", CodEmitente);
            dbAcess.addParam("@CodCanal", CodCanal);
            dbAcess.addParam("@CodRegiao", CodRegiao);
            dbAcess.addParam("@CodArea", CodArea);
            dbAcess.addParam("@CodSubCanal", CodSubCanal);
            dbAcess.addParam("@CodSetor", CodSetor);
            dbAcess.addParam("@DtEmisNota", DtEmisNota);
            dbAcess.addParam("@Sequencia", Sequencia);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MargemContribuicao.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /*
		Excluir
		*/
        public Boolean Excluir(String Banco)
        {
            Erros.Clear();
            // Validar with del has no checks of its own and returns true, so the delete runs on
            // whatever key the properties hold.
            if (!Validar("del", Banco)) return false;
            // Only the seven key parameters are needed, one for each WHERE condition.
            Sql = " DELETE FROM ldp_margem_contribuicao_temp " +
                   " WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie AND NrSeqFat=@NrSeqFat AND ItCodigo=@ItCodigo AND NatOperacao=@NatOperacao AND Sequencia=@Sequencia";
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrSeqFat", NrSeqFat);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@Sequencia", Sequencia);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MargemContribuicao.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /*
		Validar
		*/
        private Boolean Validar(String Status, String Banco)
        {
            // Status selects the checks: mod needs a loaded row, add needs the key to be free, and
            // any other value, such as del, passes.
            Erros.Clear();
            DataSet Ds;
            // For mod, a DataSet with no table means no search has filled DsMargemContribuicao
            // yet, and a table with no rows means the last search found nothing; either case stops
            // the update.
            if (Status == "mod")
            {
                /*Validações do Modificar*/
                if (DsMargemContribuicao.Tables.Count == 0)
                {
                    Erros.Add("MargemContribuicao.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }

                if (DsMargemContribuicao.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("MargemContribuicao.Validar: MargemContribuicao nao encontrado");
                    return false;
                }
            }

            if (Status == "add")
            {
                /*Validações do Incluir*/
                Ds = new DataSet();
                // The duplicate check is built as text: single quotes in each string key are
                // doubled, so a CodEstabel of O'B becomes 'O''B' and stays one literal, while
                // NrSeqFat and Sequencia are written as numbers.
                Sql = "SELECT codEstabel,nrNotaFis,serie,nrSeqFat,itCodigo FROM ldp_margem_contribuicao_temp " +
                       " WHERE CodEstabel='" + CodEstabel.Replace("'", "''") + "' AND NrNotaFis='" + NrNotaFis.Replace("'", "''") + "' AND Serie='" + Serie.Replace("'", "''") + "' AND NrSeqFat=" + NrSeqFat.ToString() + " AND ItCodigo='" + ItCodigo.Replace("'", "''") + "' AND NatOperacao='" + NatOperacao.Replace("'", "''") + "' AND Sequencia=" + Sequencia.ToString() + " ";

                // Tables[0] is read below, so the helper must return at least one table whenever
                // it reports no error.
                Ds = dbAcess.execSql(Sql, Banco);

                if (dbAcess.Erros.Count > 0)
                {
                    // Unlike the public methods, this copies every helper error, with no prefix.
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                // Any matching row means the key is taken, so Incluir stops before its INSERT.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("MargemContribuicao.Validar: MargemContribuicao ja cadastrado");
                    return false;
                }
            }

            return true;
        }

        /*
		Pesquisa
		*/
        public DataSet Pesquisa(string codEstabel,string nrNotaFis,string serie,int nrSeqFat,string itCodigo, String Banco)
        {
            Erros.Clear();
            // Filters on only five key columns, leaving out NatOperacao and Sequencia, so it can
            // return several rows; it also selects just those five columns.
            Sql = "SELECT codEstabel,nrNotaFis,serie,nrSeqFat,itCodigo FROM ldp_margem_contribuicao_temp " +
                   " WHERE CodEstabel='" + codEstabel.Replace("'", "''") + "' AND NrNotaFis='" + nrNotaFis.Replace("'", "''") + "' AND Serie='" + serie.Replace("'", "''") + "' AND NrSeqFat=" + nrSeqFat.ToString() + " AND ItCodigo='" + itCodigo.Replace("'", "''") + "' ";

            // The result replaces DsMargemContribuicao, which Validar reads for Modificar, but the
            // properties are not loaded from it.
            DsMargemContribuicao = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MargemContribuicao.Pesquisar: " + dbAcess.Erros[0].ToString());
                // Callers must test for null, because an error returns null rather than an empty
                // DataSet.
                return null;
            }
            else
            {
                return DsMargemContribuicao;
            }
        }

        /*
		Localizar
		*/
        public Boolean Localizar(String Banco)
        {
            // Matches all seven key columns and, on success, overwrites every property from the
            // row found.
            DsMargemContribuicao = new DataSet();
            Erros.Clear();
            // SELECT * is needed because CarregaAtributos reads every column by name; the key
            // strings are quote-escaped as in Validar.
            Sql = "SELECT * FROM ldp_margem_contribuicao_temp " +
                   " WHERE CodEstabel='" + CodEstabel.Replace("'", "''") + "' AND NrNotaFis='" + NrNotaFis.Replace("'", "''") + "' AND Serie='" + Serie.Replace("'", "''") + "' AND NrSeqFat=" + NrSeqFat.ToString() + " AND ItCodigo='" + ItCodigo.Replace("'", "''") + "'  AND NatOperacao='" + NatOperacao.Replace("'", "''") + "'  AND Sequencia=" + Sequencia.ToString() + " ";

            DsMargemContribuicao = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MargemContribuicao.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            // A row that is not found returns false with a message from CarregaAtributos, just
            // like a database error, so the return value alone cannot tell the two apart.
            if (!CarregaAtributos()) return false;
            return true;
        }

        /*
        Propriedades
        */
        public int Sequencia
        {
            // The properties are plain get/set with no checks; values reach the database only when
            // a method such as Incluir or Modificar runs.
            get { return _sequencia; }
            set { _sequencia = value; }
        }

        /* 
		NatOperacao
		*/
        public string NatOperacao
        {
            get
            {
                return _natOperacao;
            }
            set
            {
                _natOperacao = value;
            }
        }
        /* 
		DtEmisNota
		*/
        public DateTime DtEmisNota
        {
            get
            {
                return _dtEmisNota;
            }
            set
            {
                _dtEmisNota = value;
            }
        }
        /* 
		CodSetor
		*/
        public int CodSetor
        {
            get
            {
                return _codSetor;
            }
            set
            {
                _codSetor = value;
            }
        }
        /* 
		CodSubCanal
		*/
        public int CodSubCanal
        {
            get
            {
                return _codSubCanal;
            }
            set
            {
                _codSubCanal = value;
            }
        }
        /* 
		CodArea
		*/
        public int CodArea
        {
            get
            {
                return _codArea;
            }
            set
            {
                _codArea = value;
            }
        }
        /* 
		CodRegiao
		*/
        public int CodRegiao
        {
            get
            {
                return _codRegiao;
            }
            set
            {
                _codRegiao = value;
            }
        }
        /* 
		CodCanal
		*/
        public int CodCanal
        {
            get
            {
                return _codCanal;
            }
            set
            {
                _codCanal = value;
            }
        }
        /* 
		CodEmitente
		*/
        public int CodEmitente
        {
            get
            {
                return _codEmitente;
            }
            set
            {
                _codEmitente = value;
            }
        }
        /* 
		NrSeqFat
		*/
        public int NrSeqFat
        {
            get
            {
                return _nrSeqFat;
            }
            set
            {
                _nrSeqFat = value;
            }
        }
        /* 
		ItCodigo
		*/
        public string ItCodigo
        {
            get
            {
                return _itCodigo;
            }
            set
            {
                _itCodigo = value;
            }
        }
        /* 
		Serie
		*/
        public string Serie
        {
            get
            {
                return _serie;
            }
            set
            {
                _serie = value;
            }
        }
        /* 
		NrNotaFis
		*/
        public string NrNotaFis
        {
            get
            {
                return _nrNotaFis;
            }
            set
            {
                _nrNotaFis = value;
            }
        }
        /* 
		CodEstabel
		*/
        public string CodEstabel
        {
            get
            {
                return _codEstabel;
            }
            set
            {
                _codEstabel = value;
            }
        }
        /* 
		Frete
		*/
        public decimal Frete
        {
            get
            {
                return _frete;
            }
            set
            {
                _frete = value;
            }
        }
        /* 
		Promotores
		*/
        public decimal Promotores
        {
            get
            {
                return _promotores;
            }
            set
            {
                _promotores = value;
            }
        }
        /* 
		Bonific
		*/
        public decimal Bonific
        {
            get
            {
                return _bonific;
            }
            set
            {
                _bonific = value;
            }
        }
        /* 
		Cpv
		*/
        public decimal Cpv
        {
            get
            {
                return _cpv;
            }
            set
            {
                _cpv = value;
            }
        }
        /* 
		RecLiquida
		*/
        public decimal RecLiquida
        {
            get
            {
                return _recLiquida;
            }
            set
            {
                _recLiquida = value;
            }
        }
        /* 
		Df
		*/
        public decimal Df
        {
            get
            {
                return _df;
            }
            set
            {
                _df = value;
            }
        }
        /* 
		Royalt
		*/
        public decimal Royalt
        {
            get
            {
                return _royalt;
            }
            set
            {
                _royalt = value;
            }
        }
        /* 
		Comissao
		*/
        public decimal Comissao
        {
            get
            {
                return _comissao;
            }
            set
            {
                _comissao = value;
            }
        }
        /* 
		Logistica
		*/
        public decimal Logistica
        {
            get
            {
                return _logistica;
            }
            set
            {
                _logistica = value;
            }
        }

        /*
		CarregaAtributos
		*/
        private Boolean CarregaAtributos()
        {
            // Both empty cases add the same message, so a missing table and a search with no hits
            // look alike in Erros.
            if (DsMargemContribuicao.Tables.Count == 0)
            {
                Erros.Add("MargemContribuicao.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsMargemContribuicao.Tables[0].Rows.Count == 0)
            {
                Erros.Add("MargemContribuicao.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            // Only row 0 is read; any further rows are ignored.
            try
            {
                // Columns are fetched by name; a missing column makes the DataRow indexer throw,
                // and the catch turns that into a false return. Properties assigned before the
                // failing line keep their new values.
                CodEstabel = Funcoes.getString(DsMargemContribuicao.Tables[0].Rows[0]["CodEstabel"]);
                NrNotaFis = Funcoes.getString(DsMargemContribuicao.Tables[0].Rows[0]["NrNotaFis"]);
                Serie = Funcoes.getString(DsMargemContribuicao.Tables[0].Rows[0]["Serie"]);
                NrSeqFat = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["NrSeqFat"]);
                ItCodigo = Funcoes.getString(DsMargemContribuicao.Tables[0].Rows[0]["ItCodigo"]);
                RecLiquida = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["RecLiquida"]);
                Cpv = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Cpv"]);
                Bonific = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Bonific"]);
                Promotores = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Promotores"]);
                Frete = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Frete"]);
                Logistica = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Logistica"]);
                Comissao = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Comissao"]);
                Royalt = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Royalt"]);
                Df = Funcoes.getDec(DsMargemContribuicao.Tables[0].Rows[0]["Df"]);
                CodEmitente = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodEmitente"]);
                CodCanal = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodCanal"]);
                CodRegiao = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodRegiao"]);
                CodArea = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodArea"]);
                CodSubCanal = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodSubCanal"]);
                CodSetor = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["CodSetor"]);
                DtEmisNota = Funcoes.convData(DsMargemContribuicao.Tables[0].Rows[0]["DtEmisNota"]);
                NatOperacao = Funcoes.getString(DsMargemContribuicao.Tables[0].Rows[0]["NatOperacao"]);
                Sequencia = Funcoes.getInt(DsMargemContribuicao.Tables[0].Rows[0]["Sequencia"]);
            }
            catch (Exception Erro)
            {
                // The exception text goes into Erros with the method prefix, and the caller sees
                // false.
                Erros.Add("MargemContribuicao.CarregaAtributos: " + Erro.Message);
                return false;
            }
            return true;
        }


    }
}
