/*
 * Keeps one ldp_usuar_mestre row, identified by the pair CodUsuario and CodEmailLocal, and writes
 * it through dba.DbAcesso. Incluir and Excluir clear Erros, run Validar and then a parameterized
 * INSERT or DELETE on that pair. Modificar runs only Validar and issues no statement. Localizar
 * and Pesquisa read the pair into DsUsuarMestre, which Validar("mod") checks. IncluiDados maps a
 * fixed-width import line onto these calls.
 */
using System;
using System.Data;

using Util;

namespace Tabelas
{
    public class UsuarMestre
    {
        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Holds the last Localizar or Pesquisa result. Validar("mod") requires a row in its first
        /// table.
        /// </summary>
        private DataSet DsUsuarMestre = new DataSet();
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Funcoes Funcoes = new Funcoes();
		
		private string _CodUsuario = "";
		private string _CodEmailLocal = "";

		
        /// <summary>
        /// Inserts the pair. Validar("add") refuses only an identical pair, so one CodUsuario may
        /// be stored with several CodEmailLocal values.
        /// </summary>
        public bool Incluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
			if(!Validar("add", Banco))
            {
                return false;
            }
            
			Sql = "INSERT INTO ldp_usuar_mestre (CodUsuario,CodEmailLocal)      VALUES              (@CodUsuario,@CodEmailLocal) ";
            dbAcess.addParam("@CodUsuario",CodUsuario);
			dbAcess.addParam("@CodEmailLocal",CodEmailLocal);
            
            //		--: Executa query para inserir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);
            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("UsuarMestre.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Both columns form the key, so after Validar there is nothing to update. The method
		/// returns true, or false when no prior Localizar or Pesquisa left a row.
		/// </summary>
		public bool Modificar(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
			if(!Validar("mod", Banco))
            {
                return false;
            }
            
			return true;

        }
		
		/// <summary>
		/// Deletes the row matching both columns. Validar("del") checks nothing, so only a DbAcesso
		/// error returns false.
		/// </summary>
		public bool Excluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
            if(!Validar("del", Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_usuar_mestre " +
			      " WHERE " +
			      " CodUsuario=@CodUsuario AND " +
			      "CodEmailLocal=@CodEmailLocal";

            dbAcess.addParam("@CodUsuario",CodUsuario);
			dbAcess.addParam("@CodEmailLocal",CodEmailLocal);
            
            //		--: Executa query para excluir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);
            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("UsuarMestre.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;

        }
		
		/// <summary>
		/// Only "mod" and "add" are checked. For "add", a query error or any row with the same pair
		/// fails.
		/// </summary>
		private bool Validar(string Status, string Banco)
        {
			//Faz uma serie de validação nos dados passados atraves da propriedade Erros.
            Erros.Clear();
            if(Status == "mod")
            {
                if(DsUsuarMestre.Tables.Count == 0)
                {
                    Erros.Add("UsuarMestre.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if(DsUsuarMestre.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("UsuarMestre.Validar: UsuarMestre nao encontrado");
                    return false;
                }
            }
            if(Status == "add")
            {
                DataSet Ds = new DataSet();

                Sql="SELECT CodUsuario,CodEmailLocal FROM ldp_usuar_mestre " +
				    " WHERE " +
				    "CodUsuario='"+EscapaAspas(CodUsuario)+"' "+
				    "   AND CodEmailLocal='"+EscapaAspas(CodEmailLocal)+"' ";

                Ds = dbAcess.execSql(Sql,Banco);

                if(dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                if(Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("UsuarMestre.Validar: UsuarMestre ja cadastrado");
                    return false;
                }

            }
            return true;

        }
		
		/// <summary>
		/// Selects by the given pair rather than the properties and replaces DsUsuarMestre. Returns
		/// null on a database error.
		/// </summary>
		public DataSet Pesquisa(string codUsuario, string codEmailLocal, string Banco)
        {
            Erros.Clear();
            Sql = "SELECT CodUsuario,CodEmailLocal FROM ldp_usuar_mestre " +
			      " WHERE " +
			      "CodUsuario='"+EscapaAspas(codUsuario)+"' "+
			      "   AND CodEmailLocal='"+EscapaAspas(codEmailLocal)+"' ";

            DsUsuarMestre = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("UsuarMestre.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsUsuarMestre;

        }
		
		/// <summary>
		/// Looks up the pair held in the properties, and CarregaAtributos then writes the same two
		/// columns back from the row. False means a database error or no match.
		/// </summary>
		public bool Localizar(string Banco)
        {
            DsUsuarMestre = new DataSet();
            Erros.Clear();
            Sql = "SELECT CodUsuario,CodEmailLocal FROM ldp_usuar_mestre " +
			      " WHERE " +
			      "CodUsuario='"+EscapaAspas(CodUsuario)+"' "+
			      "   AND CodEmailLocal='"+EscapaAspas(CodEmailLocal)+"' ";


            DsUsuarMestre = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("UsuarMestre.Localizar: " + dbAcess.Erros[0].ToString());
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
        /// Dados is a fixed-width line. Chars 0-11 hold CodUsuario and chars 12-61 hold
        /// CodEmailLocal. A line shorter than 62 chars is reported in Erro.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            
			bool novoReg = false;
			// Recupera os campos da chave
			try
			{
				CodUsuario= Funcoes.getString(drDados["Dados"].ToString().Substring(0,12));
				CodEmailLocal= Funcoes.getString(drDados["Dados"].ToString().Substring(12,50));
			}
			catch (Exception ex)
			{
				// Erro is emptied so this parse message is the only one reported.
				Erro.Clear();
				Erro.Add("UsuarMestre.IncluiDados: " + ex.Message.ToString());
				return false;
			}
			// Delete needs both key fields, which is why both are parsed before the operation is
			// checked.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (!Excluir(Banco)) {
					return false; }
                        return true;
			 }

			// A found pair goes to Modificar, which runs no SQL, so the database stays unchanged.
			// A failed Localizar, including a database error, goes to Incluir, whose Validar still
			// rejects a duplicate.
			if (! Localizar(Banco) ) novoReg = true;
			
			if (novoReg) 
			{	if (!Incluir(Banco)) {
					return false; }
			} else 
			{	if (!Modificar(Banco)) {
					return false; }
			}
			return true;                      

        }
		
		public string CodEmailLocal
        {
            set {_CodEmailLocal = value;}
            get {return _CodEmailLocal;}
        }
		public string CodUsuario
        {
            set {_CodUsuario = value;}
            get {return _CodUsuario;}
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
        /// Reads row 0 of table 0. A missing table or row returns false, which Localizar passes on.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsUsuarMestre.Tables.Count == 0)
            {
                Erros.Add("UsuarMestre.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsUsuarMestre.Tables[0].Rows.Count == 0)
            {
                Erros.Add("UsuarMestre.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                CodUsuario = Funcoes.getString(DsUsuarMestre.Tables[0].Rows[0]["CodUsuario"]);
				CodEmailLocal = Funcoes.getString(DsUsuarMestre.Tables[0].Rows[0]["CodEmailLocal"]);
            }
            catch (Exception ex)
            {
                Erros.Add("UsuarMestre.CarregaAtributos: " + ex.Message);
                return false;
            }
            return true;
        }

		/// <summary>
		/// Doubles single quotes for a quoted SQL literal, and null becomes empty. Validar,
		/// Pesquisa and Localizar use it for both text keys.
		/// </summary>
		private static string EscapaAspas(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
    }
}
