/*
 * Keeps one row of ldp_historico_proc_imp in properties and writes it through dba.DbAcesso,
 * identified by CodEstabel, NrProcImp, CodItiner and Sequencia. Incluir, Modificar and Excluir
 * each clear Erros, run Validar and then a parameterized statement built from the current
 * properties. A failure leaves a prefixed message in Erros and returns false. Localizar and
 * Pesquisa read by key into DsHistoricoProcImp, and Modificar's check needs that DataSet to hold a
 * row, so one of them must run first. IncluiDados turns a fixed-width import line into a delete,
 * insert or update.
 */
using System;
using System.Data;

using Util;

namespace Tabelas
{
    public class HistoricoProcImp
    {
        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Holds the last Localizar or Pesquisa result. Validar("mod") only accepts when its first
        /// table has a row.
        /// </summary>
        private DataSet DsHistoricoProcImp = new DataSet();
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Funcoes Funcoes = new Funcoes();
		
		private string _CodEstabel = "";
		private string _NrProcImp = "";
		private int _CodItiner = 0;
		private int _Sequencia = 0;
		private int _CodPtoContr = 0;
		private DateTime _DtUltPrevisao;
		private DateTime _DtEfetiva;

		
        /// <summary>
        /// Inserts the current properties as a new row. Validar("add") first queries the key, so a
        /// key already stored returns false with a message before the INSERT runs.
        /// </summary>
        public bool Incluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
            
			if(!Validar("add", Banco))
            {
                return false;
            }
            
			Sql = "INSERT INTO ldp_historico_proc_imp (CodEstabel,NrProcImp,CodItiner,Sequencia,CodPtoContr,DtUltPrevisao,DtEfetiva)      VALUES              (@CodEstabel,@NrProcImp,@CodItiner,@Sequencia,@CodPtoContr,@DtUltPrevisao,@DtEfetiva) ";
            dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);
			dbAcess.addParam("@CodItiner",CodItiner);
			dbAcess.addParam("@Sequencia",Sequencia);
			dbAcess.addParam("@CodPtoContr",CodPtoContr);
			// prever datas invalidas
			if  ( DtUltPrevisao.Year < 1990 ) { DtUltPrevisao =  new DateTime(2000, DtUltPrevisao.Month,DtUltPrevisao.Day);}
			dbAcess.addParam("@DtUltPrevisao",DtUltPrevisao);
			if  ( DtEfetiva.Year < 1990 ) { DtEfetiva =  new DateTime(2000, DtEfetiva.Month,DtEfetiva.Day);}
			dbAcess.addParam("@DtEfetiva",DtEfetiva);
            
            //		--: Executa query para inserir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);

            // Only the first DbAcesso error is copied into Erros, prefixed with the method name.
            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("HistoricoProcImp.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Rewrites CodPtoContr and both dates in the row that matches the four key properties; key
		/// columns are not changed here. A prior Localizar or Pesquisa must have left a row in
		/// DsHistoricoProcImp, or Validar stops the call.
		/// </summary>
		public bool Modificar(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
			if(!Validar("mod", Banco))
            {
                return false;
            }
            
			Sql = "UPDATE ldp_historico_proc_imp " +
			      "SET " +
			       "CodPtoContr=@CodPtoContr," +
			       "DtUltPrevisao=@DtUltPrevisao," +
			       "DtEfetiva=@DtEfetiva " +
			      " WHERE " +
			      "CodEstabel=@CodEstabel AND " +
			      "NrProcImp=@NrProcImp AND " +
			      "CodItiner=@CodItiner AND " +
			      "Sequencia=@Sequencia ";
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);
			dbAcess.addParam("@CodItiner",CodItiner);
			dbAcess.addParam("@Sequencia",Sequencia);
			dbAcess.addParam("@CodPtoContr",CodPtoContr);
			// The same year adjustment as in Incluir.
			if  ( DtUltPrevisao.Year < 1990 ) { DtUltPrevisao =  new DateTime(2000, DtUltPrevisao.Month,DtUltPrevisao.Day);}
			dbAcess.addParam("@DtUltPrevisao",DtUltPrevisao);
			if  ( DtEfetiva.Year < 1990 ) { DtEfetiva =  new DateTime(2000, DtEfetiva.Month,DtEfetiva.Day);}
			dbAcess.addParam("@DtEfetiva",DtEfetiva);
			dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("HistoricoProcImp.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;

        }
		
		/// <summary>
		/// Deletes by the four key properties only. Validar("del") checks nothing, so no prior
		/// Localizar is needed, and only a DbAcesso error makes this return false.
		/// </summary>
		public bool Excluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
            if(!Validar("del", Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_historico_proc_imp " +
			      " WHERE " +
			      " CodEstabel=@CodEstabel AND " +
			      "NrProcImp=@NrProcImp AND " +
			      "CodItiner=@CodItiner AND " +
			      "Sequencia=@Sequencia";

            dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@NrProcImp",NrProcImp);
			dbAcess.addParam("@CodItiner",CodItiner);
			dbAcess.addParam("@Sequencia",Sequencia);
            
            //		--: Executa query para excluir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("HistoricoProcImp.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;

        }
		
		/// <summary>
		/// Status "mod" needs a row in DsHistoricoProcImp. Status "add" fails if the key query
		/// errors or finds a row. Any other status, such as "del", passes. Erros is cleared again,
		/// so only this check's messages remain.
		/// </summary>
		private bool Validar(string Status, string Banco)
        {
			//Faz uma serie de validação nos dados passados atraves da propriedade Erros.
            Erros.Clear();
            if(Status == "mod")
            {
                if(DsHistoricoProcImp.Tables.Count == 0)
                {
                    Erros.Add("HistoricoProcImp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if(DsHistoricoProcImp.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("HistoricoProcImp.Validar: HistoricoProcImp nao encontrado");
                    return false;
                }
            }
            if(Status == "add")
            {
                DataSet Ds = new DataSet();

                // Text keys go through EscapaAspas, so a quote is doubled (a'b becomes a''b); the
                // int keys are appended as numbers.
                this.Sql="SELECT CodEstabel,NrProcImp,CodItiner,Sequencia FROM ldp_historico_proc_imp " +
				    " WHERE " +
				    "CodEstabel='"+EscapaAspas(CodEstabel)+"' "+
				    "   AND NrProcImp='"+EscapaAspas(NrProcImp)+"' "+
				    "   AND CodItiner="+CodItiner+" "+
				    "   AND Sequencia="+Sequencia+" ";

                Ds = dbAcess.execSql(Sql,Banco);

                if(dbAcess.Erros.Count > 0)
                {
                    // Here every DbAcesso error is copied, while the other paths copy only the
                    // first.
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                if(Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("HistoricoProcImp.Validar: HistoricoProcImp ja cadastrado");
                    return false;
                }

            }
            return true;

        }
		
		/// <summary>
		/// Searches by the arguments, not the properties, and returns the DataSet, or null on a
		/// database error. It also replaces DsHistoricoProcImp without loading the properties, so a
		/// later Modificar passes Validar while writing whatever the properties hold.
		/// </summary>
		public DataSet Pesquisa(string codEstabel, string nrProcImp, int codItiner, int sequencia, string Banco)
        {
            Erros.Clear();
            this.Sql = "SELECT * FROM ldp_historico_proc_imp " +
			      " WHERE " +
			      "CodEstabel='"+EscapaAspas(codEstabel)+"' "+
			      "   AND NrProcImp='"+EscapaAspas(nrProcImp)+"' "+
			      "   AND CodItiner="+codItiner+" "+
			      "   AND Sequencia="+sequencia+" ";

            DsHistoricoProcImp = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("HistoricoProcImp.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsHistoricoProcImp;

        }
		
		/// <summary>
		/// Reads the row that matches the key properties, and CarregaAtributos copies its columns
		/// back into every property. Returns false on a database error or when no row matches;
		/// IncluiDados treats that false as a new record.
		/// </summary>
		public bool Localizar(string Banco)
        {
            DsHistoricoProcImp = new DataSet();
            Erros.Clear();
            this.Sql = "SELECT * FROM ldp_historico_proc_imp " +
			      " WHERE " +
			      "CodEstabel='"+EscapaAspas(CodEstabel)+"' "+
			      "   AND NrProcImp='"+EscapaAspas(NrProcImp)+"' "+
			      "   AND CodItiner="+CodItiner+" "+
			      "   AND Sequencia="+Sequencia+" ";


            DsHistoricoProcImp = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("HistoricoProcImp.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            else
            {
                if(!CarregaAtributos())
                {
                    return false;
                }

            }
            return true;

        }

        /// <summary>
        /// Operacao "D" deletes and anything else inserts or updates. Dados is fixed-width:
        /// CodEstabel 0-2, NrProcImp 3-14, CodItiner 15-24, Sequencia 25-34, CodPtoContr 35-44,
        /// DtUltPrevisao 45-54 and DtEfetiva 55-64, so a full line is 65 chars.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            
			bool novoReg = false;

			// Recupera os campos da chave

			 try
			{
				// If Dados is shorter than 35 chars, a Substring here throws
				// ArgumentOutOfRangeException. The method then returns true with nothing written,
				// and key properties read before the throw keep their new values.
				CodEstabel = Funcoes.getString(drDados["Dados"].ToString().Substring(0,3));
				NrProcImp = Funcoes.getString(drDados["Dados"].ToString().Substring(3,12));
				CodItiner = Funcoes.getInt(drDados["Dados"].ToString().Substring(15,10));
				Sequencia= Funcoes.getInt(drDados["Dados"].ToString().Substring(25,10));
			}
			catch (ArgumentOutOfRangeException)
			{
				return true;
			}
			if (drDados["Operacao"].ToString() == "D")
			{
				if (!Excluir(Banco)) {
					return false; }
                        return true;
			 }

			// When found, Localizar loads the stored row into the properties. Any failure,
			// including a database error, marks the record as new, and Incluir's duplicate check
			// still guards the insert.
			if (! Localizar(Banco) ) novoReg=true;
			
			// These values from Dados overwrite what Localizar loaded. A line of 35 to 64 chars,
			// or any exception from Funcoes, ends here with false. Erros is not cleared first, so
			// a message from Localizar stays ahead of this one.
			try
			{ 	CodPtoContr = Funcoes.getInt(drDados["Dados"].ToString().Substring(35,10));
					DtUltPrevisao = Funcoes.convData(drDados["Dados"].ToString().Substring(45,10));
					DtEfetiva = Funcoes.convData(drDados["Dados"].ToString().Substring(55,10));

			}
			catch (Exception ex)
			{
				Erro.Add("Ext-HistoricoProcImp.IncluiDados: " +  ex.Message.ToString());
				return false;
			}
			// An existing key goes to Modificar, whose check passes because Localizar just filled
			// DsHistoricoProcImp.
			if (novoReg) 
			{	if (!Incluir(Banco)) {
					return false; }
			} else 
			{	if (!Modificar(Banco)) {
					return false; }
			}
			return true;                      

        }
		
		public string NrProcImp
        {
            set {_NrProcImp = value;}
            get {return _NrProcImp;}
        }
		public string CodEstabel
        {
            set {_CodEstabel = value;}
            get {return _CodEstabel;}
        }
		public int CodPtoContr
        {
            set {_CodPtoContr = value;}
            get {return _CodPtoContr;}
        }
		public int Sequencia
        {
            set {_Sequencia = value;}
            get {return _Sequencia;}
        }
		public int CodItiner
        {
            set {_CodItiner = value;}
            get {return _CodItiner;}
        }
		public DateTime DtEfetiva
        {
            set {_DtEfetiva = value;}
            get {return _DtEfetiva;}
        }
		public DateTime DtUltPrevisao
        {
            set {_DtUltPrevisao = value;}
            get {return _DtUltPrevisao;}
        }
		
		/// <summary>
		/// Exposes the same list object as Erros. Setting it makes this class clear and fill the
		/// caller's list.
		/// </summary>
		public System.Collections.ArrayList Erro
        {
            set {Erros = value;}
            get {return Erros;}
        }

        /// <summary>
        /// Copies only the first row of the first table into the properties. An empty result or a
        /// failed conversion returns false with a message.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsHistoricoProcImp.Tables.Count == 0)
            {
                Erros.Add("HistoricoProcImp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsHistoricoProcImp.Tables[0].Rows.Count == 0)
            {
                Erros.Add("HistoricoProcImp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                CodEstabel = Funcoes.getString(DsHistoricoProcImp.Tables[0].Rows[0]["CodEstabel"]);
				NrProcImp = Funcoes.getString(DsHistoricoProcImp.Tables[0].Rows[0]["NrProcImp"]);
				CodItiner = Funcoes.getInt(DsHistoricoProcImp.Tables[0].Rows[0]["CodItiner"]);
				Sequencia = Funcoes.getInt(DsHistoricoProcImp.Tables[0].Rows[0]["Sequencia"]);
				CodPtoContr = Funcoes.getInt(DsHistoricoProcImp.Tables[0].Rows[0]["CodPtoContr"]);
				DtUltPrevisao = Funcoes.convData(DsHistoricoProcImp.Tables[0].Rows[0]["DtUltPrevisao"]);
				DtEfetiva = Funcoes.convData(DsHistoricoProcImp.Tables[0].Rows[0]["DtEfetiva"]);
            }
            catch (Exception ex)
            {
                Erros.Add("HistoricoProcImp.CarregaAtributos: " + ex.Message);
                return false;
            }
            return true;
        }

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; null becomes
		/// an empty literal.
		/// </summary>
		private static string EscapaAspas(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
    }
}
