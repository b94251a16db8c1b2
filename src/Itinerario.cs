/*
 * Keeps one ldp_itinerario row in properties, keyed by CodItiner and holding PtoEmbarque and
 * PtoChegada, and writes it through dba.DbAcesso. Incluir, Modificar and Excluir clear Erros, pass
 * Validar and run a parameterized statement. Localizar and Pesquisa fill DsItinerario, which
 * Modificar's check depends on. IncluiDados turns a fixed-width import line into a delete, insert
 * or update.
 */
using System;
using System.Data;

using Util;

namespace Tabelas
{
    public class Itinerario
    {
        private string Sql = "";
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Holds the last Localizar or Pesquisa result. Validar("mod") accepts only when its first
        /// table has a row.
        /// </summary>
        private DataSet DsItinerario = new DataSet();
        private System.Collections.ArrayList Erros = new System.Collections.ArrayList();
        private Funcoes Funcoes = new Funcoes();
		
		private int _CodItiner = 0;
		private int _PtoEmbarque = 0;
		private int _PtoChegada = 0;

		
        /// <summary>
        /// Inserts the three properties. Validar("add") first looks up CodItiner and refuses a key
        /// already stored.
        /// </summary>
        public bool Incluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
            
			if(!Validar("add", Banco))
            {
                return false;
            }
            
			Sql = "INSERT INTO ldp_itinerario (CodItiner,PtoEmbarque,PtoChegada)      VALUES              (@CodItiner,@PtoEmbarque,@PtoChegada) ";
            dbAcess.addParam("@CodItiner",CodItiner);
			dbAcess.addParam("@PtoEmbarque",PtoEmbarque);
			dbAcess.addParam("@PtoChegada",PtoChegada);
            
            //		--: Executa query para inserir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("Itinerario.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Updates both points of the row with the current CodItiner. Call Localizar first, or
		/// Validar reports that it must run before Modificar.
		/// </summary>
		public bool Modificar(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
			if(!Validar("mod", Banco))
            {
                return false;
            }
            
			Sql = "UPDATE ldp_itinerario " +
			      "SET " +
			       "PtoEmbarque=@PtoEmbarque," +
			       "PtoChegada=@PtoChegada " +
			      " WHERE " +
			      "CodItiner=@CodItiner ";
			dbAcess.addParam("@CodItiner",CodItiner);
			dbAcess.addParam("@PtoEmbarque",PtoEmbarque);
			dbAcess.addParam("@PtoChegada",PtoChegada);
			dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("Itinerario.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;

        }
		
		/// <summary>
		/// Deletes by CodItiner alone. Validar("del") checks nothing, so only a DbAcesso error
		/// makes this return false.
		/// </summary>
		public bool Excluir(string Banco)
        {
            //		--: Testa se todos campos not null foram passados e se FK existem.
			Erros.Clear();
            if(!Validar("del", Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_itinerario " +
			      " WHERE " +
			      " CodItiner=@CodItiner";

            dbAcess.addParam("@CodItiner",CodItiner);
            
            //		--: Executa query para excluir os dados e testa se houve algum erro.
            dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("Itinerario.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;

        }
		
		/// <summary>
		/// Only "mod" and "add" have checks; every other status passes. The add check runs a query
		/// for the key and treats one or more rows as a duplicate.
		/// </summary>
		private bool Validar(string Status, string Banco)
        {
			//Faz uma serie de validação nos dados passados atraves da propriedade Erros.
            Erros.Clear();
            if(Status == "mod")
            {
                if(DsItinerario.Tables.Count == 0)
                {
                    Erros.Add("Itinerario.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if(DsItinerario.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("Itinerario.Validar: Itinerario nao encontrado");
                    return false;
                }
            }
            if(Status == "add")
            {
                DataSet Ds = new DataSet();

                Sql="SELECT CodItiner FROM ldp_itinerario " +
				    " WHERE " +
				    "CodItiner='"+CodItiner+"' ";

                Ds = dbAcess.execSql(Sql,Banco);

                if(dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                // A failed query has already returned above, so Ds is read here only after
                // DbAcesso reported no error.
                if(Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("Itinerario.Validar: Itinerario ja cadastrado");
                    return false;
                }

            }
            return true;

        }
		
		/// <summary>
		/// Takes the key as a string and escapes quotes before placing it in the literal. The
		/// result replaces DsItinerario, so it also satisfies Modificar's check without loading the
		/// properties. Returns null on a database error.
		/// </summary>
		public DataSet Pesquisa(string codItinerario, string Banco)
        {
            Erros.Clear();
            Sql = "SELECT * FROM ldp_itinerario " +
			      " WHERE " +
			      "CodItiner='"+EscapaAspas(codItinerario)+"' ";

            DsItinerario = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("Itinerario.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsItinerario;

        }
		
		/// <summary>
		/// Looks up the row by CodItiner and copies it into the properties through
		/// CarregaAtributos. False means a database error or no row.
		/// </summary>
		public bool Localizar(string Banco)
        {
            DsItinerario = new DataSet();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_itinerario " +
			      " WHERE " +
			      "CodItiner='"+CodItiner+"' ";


            DsItinerario = dbAcess.execSql(Sql,Banco);

            if(dbAcess.Erros.Count > 0)
            {
                Erros.Add("Itinerario.Localizar: " + dbAcess.Erros[0].ToString());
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
        /// Dados layout: CodItiner 0-9, PtoEmbarque 10-19 and PtoChegada 20-29. A line shorter
        /// than 10 chars is reported in Erro.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            
			bool novoReg = false;
			// Recupera os campos da chave
			try
			{
				CodItiner= Funcoes.getInt(drDados["Dados"].ToString().Substring(0,10));
			}
			catch (Exception ex)
			{
				// Erro is cleared first, so this message replaces any left from an earlier call.
				Erro.Clear();
				Erro.Add("Ext-Itinerario.IncluiDados: " +  ex.Message.ToString());
				return false;
			}
			// A delete uses only CodItiner, so a line of exactly 10 chars is enough for it.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (!Excluir(Banco)) {
					return false; }
                        return true;
			 }

			// Any Localizar failure, including a database error, routes to Incluir, whose Validar
			// still rejects an existing key.
			if (! Localizar(Banco) ) novoReg = true;
			// These values overwrite what Localizar loaded. A line of 10 to 29 chars fails here; a
			// 25-char line, for example, throws on Substring(20,10). Erro is not cleared, so
			// Localizar's message may stay ahead of this one.
			try
			{ 	PtoEmbarque = Funcoes.getInt(drDados["Dados"].ToString().Substring(10,10));
					PtoChegada = Funcoes.getInt(drDados["Dados"].ToString().Substring(20,10));

			}
			catch (Exception ex)
			{
				Erro.Add("Ext-Itinerario.IncluiDados: " +  ex.Message.ToString());
				return false;
			}
			// An existing key goes to Modificar, which passes Validar because Localizar just
			// filled DsItinerario.
			if (novoReg) 
			{	if (!Incluir(Banco)) {
					return false; }
			} else 
			{	if (!Modificar(Banco)) {
					return false; }
			}
			return true;                      

        }
		
		public int PtoChegada
        {
            set {_PtoChegada = value;}
            get {return _PtoChegada;}
        }
		public int PtoEmbarque
        {
            set {_PtoEmbarque = value;}
            get {return _PtoEmbarque;}
        }
		public int CodItiner
        {
            set {_CodItiner = value;}
            get {return _CodItiner;}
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
        /// Reads only row 0 of table 0 into the properties. A missing table, a missing row or a
        /// conversion exception returns false with a message.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsItinerario.Tables.Count == 0)
            {
                Erros.Add("Itinerario.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsItinerario.Tables[0].Rows.Count == 0)
            {
                Erros.Add("Itinerario.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                CodItiner = Funcoes.getInt(DsItinerario.Tables[0].Rows[0]["CodItiner"]);
				PtoEmbarque = Funcoes.getInt(DsItinerario.Tables[0].Rows[0]["PtoEmbarque"]);
				PtoChegada = Funcoes.getInt(DsItinerario.Tables[0].Rows[0]["PtoChegada"]);
            }
            catch (Exception ex)
            {
                Erros.Add("Itinerario.CarregaAtributos: " + ex.Message);
                return false;
            }
            return true;
        }

		/// <summary>
		/// Doubles single quotes for a quoted SQL literal, and null becomes empty. Only Pesquisa
		/// calls it, since the other queries append the int CodItiner.
		/// </summary>
		private static string EscapaAspas(string valor)
		{
			return valor == null ? "" : valor.Replace("'", "''");
		}
    }
}
